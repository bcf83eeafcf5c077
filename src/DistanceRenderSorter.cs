/*
 * Sets a renderer's sorting order once, in Awake, from its placement band and its z position, so
 * within a band lower z draws on top.
 */
using UnityEngine;

public class DistanceRenderSorter : MonoBehaviour
{
    [SerializeField] private SpritePlacement _spritePlacement;
    private Renderer _renderer;

    private void Awake()
    {
        // Falls back to the first renderer among the children; if there is none, it warns and
        // leaves the order untouched.
        _renderer = GetComponent<Renderer>();

        if (_renderer == null)
        {
            _renderer = GetComponentInChildren<Renderer>();
        }

        if (_renderer == null)
        {
            Debug.LogWarning("<color='blue'>Could not find renderer on " + gameObject.name + "</color>");
            return;
        }

        int offset = 0;

        switch (_spritePlacement)
        {
            case SpritePlacement.Background:
                offset = -30;
                break;
            case SpritePlacement.Neutral:
                offset = 0;
                break;
            case SpritePlacement.Foreground:
                offset = 30;
                break;
        }

        // Each band is 30 apart and rounded z is subtracted, so Foreground at z = 4.6 gives 30 - 5
        // = 25, and Neutral at z = -2 gives 2.
        _renderer.sortingOrder = offset - (int) Mathf.Round(transform.position.z);
    }
}
