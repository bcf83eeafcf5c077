/*
 * Gives each direct child of this object a random tilt in Awake. The tilt is a z rotation between
 * minRotationZ and maxRotationZ degrees and replaces the child's existing local rotation.
 */
using UnityEngine;

public class LandscapeGenerator : MonoBehaviour
{
    public GameObject[] houses;
    public GameObject[] trees;
    public GameObject[] clouds;

    [Range(1, 100)]
    public float density = 1;

    public float minDistance = 3;

    public float maxDistance = 30;

    public float minScale = 1;

    public float maxScale = 1;

    public float minRotationZ = -3f;

    public float maxRotationZ = 3f;

    public Gradient gradient;

    private void Awake()
    {
        int count = transform.childCount;

        for (int i = 0; i < count; i++)
        {
            Transform child = transform.GetChild(i);

            // With the defaults of -3 and 3, each child is tilted up to three degrees either way.
            child.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(minRotationZ, maxRotationZ)));
        }
    }
}
