/*
 * Makes a scene object rideable. While a Player-tagged collider is inside its trigger, its control
 * hints are shown, refreshed every frame from that flag. Mount starts its sound and walk animation
 * and hands its PlayerData to GameController as the current profile. UnMount stops the sound,
 * re-enables the collider and returns to idle, but does not restore the previous profile.
 */
using TMPro;
using UnityEngine;

public class MountObject : AppBehaviour, IMountable
{
    private CircleCollider2D _col;
    [SerializeField] private PlayerData _playerData;
    [SerializeField] private Transform _mountTransform;
    public CircleCollider2D col
    {
        get { return _col; }
    }

    public Transform mountTransform
    {
        get { return _mountTransform; }
    }

    public PlayerData playerData
    {
        get { return _playerData; }
    }

    [SerializeField] 
    private GameObject _controls;
    
    [HideInInspector]
    public Transform parent;

    private MountAnimation _animation;

    private bool _playerInside;
    public AudioSource _audioSource;

    /// <summary>
    /// Requires MountAnimation and CircleCollider2D on this same object; the parent at load time is
    /// stored in parent.
    /// </summary>
    private void Awake()
    {
        _animation = GetComponent<MountAnimation>();
        _col = GetComponent<CircleCollider2D>();
        _animation.PlayIdle();
        parent = transform.parent;
    }

    private void Update()
    {
        _controls.SetActive(_playerInside);
    }

    public void DisableCollider()
    {
        _col.enabled = false;
    }

    public void Mount()
    {
        _audioSource.Play();
        _animation.PlayWalk();
        app.controller.game.SetPlayerProfile(_playerData);
    }

    public void UnMount()
    {
        _audioSource.Stop();
        _col.enabled = true;
        _animation.PlayIdle();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            _playerInside = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            _playerInside = false;
        }
    }
}
