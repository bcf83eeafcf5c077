/*
 * Gives derived components a lazily found MainApplication, searched scene-wide once and then
 * cached.
 */
using UnityEngine;

public class AppBehaviour : MonoBehaviour
{
    private MainApplication _app;
    public MainApplication app
    {
        get
        {
            if (_app == null)
            {
                _app = FindObjectOfType<MainApplication>();
            }

            return _app;
        }
    }
}
