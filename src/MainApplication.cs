/*
 * Serves as the root that AppBehaviour finds and gives access to the controllers and the model.
 * Each is looked up on this object and its children on first access and is cached once found.
 */
using UnityEngine;

public class MainApplication : MonoBehaviour
{
    private ApplicationController _controller;
    public ApplicationController controller
    {
        get
        {
            if (_controller == null)
            {
                _controller = GetComponentInChildren<ApplicationController>();
            }

            return _controller;
        }
    }

    private ApplicationModel _model;
    public ApplicationModel model
    {
        get
        {
            if (_model == null)
            {
                _model = GetComponentInChildren<ApplicationModel>();
            }
            return _model;
        }
    }
}
