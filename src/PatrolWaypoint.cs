/*
 * Holds stop settings for a patrol point, with no logic.
 */
using UnityEngine;

public class PatrolWaypoint : MonoBehaviour
{
    public float StopProbability = 0.5f;
    public float StopDuration = 3; 
    public float StopDurationVariation = 2;
}
