/*
 * Project asset holding global tuning; rythmTime sets the speed of the rhythm sine.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "new GameData", menuName = "BaguetteAway/GameData")]
public class GameData : ScriptableObject
{
    [Header("Input")]
    public float rythmTime = 1;
}
