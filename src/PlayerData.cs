/*
 * Asset describing one movement profile, used both for the default player and for each mount.
 * GameController reads defaultMoveSpeed and maxMovementSpeed from it to set how fast pm advances.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "new playerData", menuName = "BaguetteAway/PlayerData")]
public class PlayerData : ScriptableObject
{
    [Header("Resistances")]
    public bool canResistObstacle = false;
    public bool canResistCrowd = false;
    
    [Header("Physics")]
    public float gravity = 0;

    public LayerMask groundCollisionLayer;
    public LayerMask collectiblesLayer;

    [Header("Skills")]
    public bool canJump = true;
    
    [Space]
    [Header("Movement")]
    public float jumpHeight = 1;

    [Space] 
    public float defaultMoveSpeed = 1;
    public float minMovementSpeed = 5;
    public float maxMovementSpeed = 15;
    public float movementSmoothing = .1f;

}
