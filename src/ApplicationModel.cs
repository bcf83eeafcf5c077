/*
 * Holds the inspector-assigned game settings and default player profile, and exposes them
 * read-only through app.model.
 */
using UnityEngine;

public class ApplicationModel : MonoBehaviour
{
    [SerializeField] private GameData _gameData;
    [Header("Player Data")]
    [SerializeField] private PlayerData _defaultPlayerData;
    public GameData gameData
    {
        get { return _gameData; }
    }

    public PlayerData defaultPlayerData
    {
        get { return _defaultPlayerData; }
    }
}
