/*
 * Runs the player by hand rather than through physics bodies. Rhythm-gated input pushes a forward
 * speed that lives in the shared input controller and decays each frame. Update refreshes the
 * ground height with a downward raycast, then positions the player. Jump and JumpDown set a
 * vertical speed that _PositionPlayer integrates, and landing is checked against the cached ground
 * height. Trigger contacts collect items, track mounts and crowds, and end or win the game, while
 * Mount and UnMount move the skeleton and mount with tweens and block input meanwhile.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class PlayerMovement : AppBehaviour
{
    private GameObject _worldContainer;

    [SerializeField]
    private GameObject _graphicsContainer, _tommySkeleton;

    private float _groundY;
    /// <summary>
    /// _isJumpingDown blocks landing for a moment after JumpDown; _isInCrowd follows Crowd trigger
    /// enter and exit.
    /// </summary>
    private bool _isGrounded = true, _isStandingOnPlatform, _isJumpingDown, _isInCrowd;
    /// <summary>
    /// Speed in units per frame, because _PositionPlayer translates by velocity.y without scaling
    /// it by frame time.
    /// </summary>
    private float _playerJumpForce;
    private MountObject _currentMount;

    [HideInInspector]
    public List<MountObject> mountables;

    private PlayerAnimation _animation;

    private ParticleSystem _walkDustParticle;

    private int _tempAmountItemsCollected = 0;

    public AudioSource _audioSourceJump;
    public AudioSource _audioSourceJumpDown;
    private void Awake()
    {
        app.controller.input.moveForwardVelocity = 0.0f;
        _walkDustParticle = GetComponentInChildren<ParticleSystem>();
        _worldContainer = this.transform.parent.gameObject;
        _animation = GetComponent<PlayerAnimation>();
        mountables = new List<MountObject>();
        // With gravity -30 and jumpHeight 2: -30 * -0.013 = 0.39, and sqrt(2 * 0.39 * 2) ≈ 1.25. A
        // positive gravity would give the square root of a negative number, which is NaN.
        _playerJumpForce = _CalculateJumpForce(app.controller.game.currentPlayerProfile.gravity * -0.013f, app.controller.game.currentPlayerProfile.jumpHeight);
        
        _GetGroundPosition();

        // Puts the player on the surface below before the first frame.
        transform.position = new Vector3(transform.position.x, _groundY, transform.position.z);
    }

    private void Update()
    {
        // While rising, the ground keeps its takeoff height. Once falling, the ray finds whatever
        // is below, such as a platform the player has risen past.
        if(_velocity.y <= 0)
            _GetGroundPosition();

        _PositionPlayer();
    }

    /// <summary>
    /// x is the base run speed, set at game start and on good input.
    /// </summary>
    private Vector2 _velocity = Vector2.zero;

    private void _PositionPlayer()
    {
        if (_isInCrowd && !app.controller.game.currentPlayerProfile.canResistCrowd)
        {
            // Linear decay of 20 per second, so the 10 set by PlayerMove in a crowd is gone after
            // 0.5 s. _velocity.x is ignored here.
            app.controller.input.moveForwardVelocity -= 20.0f * Time.deltaTime;
            app.controller.input.moveForwardVelocity = Mathf.Clamp(app.controller.input.moveForwardVelocity, 0.0f, int.MaxValue);
            transform.position = new Vector3(transform.position.x + app.controller.input.moveForwardVelocity * Time.deltaTime, transform.position.y, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(transform.position.x + _velocity.x * Time.deltaTime + app.controller.input.moveForwardVelocity * Time.deltaTime, transform.position.y, transform.position.z);
            // With rythmTime 0.5 and a 60 fps frame, t ≈ 0.0167 / 0.75 ≈ 0.022, so about 2% of the
            // push is lost each frame.
            app.controller.input.moveForwardVelocity = Mathf.Lerp(app.controller.input.moveForwardVelocity, 0.0f, Time.deltaTime / (app.model.gameData.rythmTime * 1.5f));
            app.controller.input.moveForwardVelocity = Mathf.Clamp(app.controller.input.moveForwardVelocity, 0.0f, int.MaxValue);
        }

        if (_isGrounded)
        {
            //Detect if not close to ground. Set isGrounded to false if far.
            if(Mathf.Abs(transform.position.y - _groundY) > 0.5f)
                _isGrounded = false;
            else
                transform.position = new Vector3(transform.position.x, _groundY, transform.position.z);
        }
        else
        {
            _velocity.y += app.controller.game.currentPlayerProfile.gravity * Time.deltaTime;

            // Airborne motion is applied per frame, matching the jump force's units.
            transform.Translate(new Vector3(0.0f, _velocity.y, 0.0f));
        }

        // Skipped while jumping down, so the player can drop below a platform's surface without
        // snapping back onto it.
        if (transform.position.y <= _groundY && !_isJumpingDown)
        {
            _velocity.y = 0.0f;

            if (!_isGrounded)
            {
                // The shake happens only on the frame the player lands from the air.
                ProCamera2DShake.Instance.Shake();
            }
            _isGrounded = true;
            transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, _groundY, int.MaxValue), transform.position.z);
        }
    }

    public void PlayerMove(float horizontalInput)
    {
        if (_isInCrowd && !app.controller.game.currentPlayerProfile.canResistCrowd)
        {
            // A fixed push in place of rhythm input; it decays linearly in _PositionPlayer.
            app.controller.input.moveForwardVelocity = 10f;
        }
        else
        {
            if (!app.controller.rythm.canGoForward)
                return;

            // The beat is used up before the input strength is checked, so a weak press still
            // spends it.
            app.controller.rythm.DidForward();

                if (horizontalInput > 0.5f)
                {
                    _velocity.x = app.controller.game.currentPlayerProfile.defaultMoveSpeed;

                    // Maps input 0.5..1 to 0..1; for example, 0.75 gives the midpoint between min
                    // and max speed. Each good press adds to the push.
                    float hVelocity = Mathf.Lerp(app.controller.game.currentPlayerProfile.minMovementSpeed, app.controller.game.currentPlayerProfile.maxMovementSpeed, horizontalInput * 2 - 1);

                    app.controller.input.moveForwardVelocity += hVelocity;

                    app.controller.game.AddStreak(horizontalInput > 0.9f ? 5 : 1);
                }
                else
                {
                    // A weak press cancels all accumulated push and the streak.
                    app.controller.input.moveForwardVelocity = 0.0f;
                    app.controller.game.ResetStreak();
                }
        }
    }

    public void Jump()
    {
        _audioSourceJump.Play();
        Debug.Log("jump");
        // Sound plays even when the jump is refused.
        // A mount that cannot jump is left first, so the jump is taken with the player's own profile.
        if(_isGrounded && (_currentMount != null || app.controller.game.currentPlayerProfile.canJump))
        {
            if (_currentMount != null && !app.controller.game.currentPlayerProfile.canJump)
            {
                UnMount();
            }

            _isGrounded = false;
            _velocity.y = _playerJumpForce;
        }
    }

    public void JumpDown()
    {
        _audioSourceJumpDown.Play();
        Debug.Log(string.Format("JumpDown:{0} {1}", _isGrounded, _isStandingOnPlatform));
        if(_isGrounded && _isStandingOnPlatform)
        {
            // For 0.1 s the landing check is off, letting the player fall through the platform.
            _isJumpingDown = true;
            _isGrounded = false;
            _isStandingOnPlatform = false;
            _velocity.y = -_playerJumpForce;
            // The true argument makes the delay ignore time scale.
            DOVirtual.DelayedCall(0.1f, () =>
            {
                _isJumpingDown = false;
            }, true);
        }
    }

    public void WalkDustParticle()
    {
        _walkDustParticle.Play();
    }

    public void GameStart()
    {
        app.controller.ui.SetScore(0);
        _velocity.x = app.controller.game.currentPlayerProfile.defaultMoveSpeed;
    }

    public void GameOver()
    {
        // Only the base speed is zeroed; any leftover forward push still decays as usual.
        _velocity.x = 0;
        UnMount();
        _animation.GameOverAnimation();
    }

    private void _GetGroundPosition()
    {
        // Starts one unit above the player and casts down without limit, hitting only the
        // profile's ground layers.
        RaycastHit2D ground = Physics2D.Raycast((Vector2)transform.position + Vector2.up, Vector2.down, int.MaxValue, app.controller.game.currentPlayerProfile.groundCollisionLayer);

        // On a miss, the last ground height and platform flag are kept.
        if(ground)
        {
            _groundY = ground.point.y;

            // Only ground tagged Platform lets JumpDown work.
            _isStandingOnPlatform = ground.collider.gameObject.CompareTag("Platform");
        }
    }

    private float _CalculateJumpForce(float gravityStrength, float jumpHeight)
    {
        return Mathf.Sqrt(2 * gravityStrength * jumpHeight);
    }

    public void Mount()
    {
        if(mountables.Count > 0)
        {
            float closestRange = float.MaxValue;
            MountObject bestMountable = null;
            // Picks the nearest mount strictly ahead on x. Mounts level with or behind the player
            // are ignored, and on a tie in distance the first in the list is kept.
            mountables.ForEach(mountable =>
            {
                if(mountable.transform.position.x > transform.position.x)
                {
                    float distance = Vector2.Distance(transform.position, mountable.transform.position);
                    if (distance < closestRange)
                    {
                        closestRange = distance;
                        bestMountable = mountable;
                    }
                }
            });

            if (bestMountable != null)
            {
                _currentMount = bestMountable;
                StartCoroutine(MountAnimation());
            }
        }
    }

    public void UnMount()
    {
        if (_currentMount != null)
        {
            // Restores the default profile before _currentMount is cleared in UnMountAnimation.
            app.controller.game.SetPlayerProfile(app.model.defaultPlayerData);
            UnMountAnimation();
        }
    }

    IEnumerator MountAnimation()
    {
        app.controller.input.canUseInput = false;
        // The true argument keeps the skeleton's world position, so the tween starts from where it
        // stood.
        _tommySkeleton.transform.SetParent(_currentMount.mountTransform, true);
        _tommySkeleton.transform.DOLocalMove(new Vector3(0.0f, 3.0f, 0.0f), .5f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            _animation.PlaySitAnimation();
            _tommySkeleton.transform.DOLocalMoveY(0.0f, .5f).SetEase(Ease.OutBack);
            app.controller.input.canUseInput = true;
        });

        // Waits until the player reaches the mount, or until an unmount clears it.
        yield return new WaitUntil(() => _currentMount == null || transform.position.x >= _currentMount.transform.position.x);

        // A dismount or game over before the mount is reached leaves it where it stands.
        if (_currentMount == null)
            yield break;

        // From here the mount is carried under the player's graphics at zero offset.
        _currentMount.DisableCollider();
        _currentMount.transform.SetParent(_graphicsContainer.transform);
        _currentMount.transform.localPosition = Vector3.zero;
        _currentMount.Mount();
    }

    private void UnMountAnimation()
    {
        app.controller.input.canUseInput = false;
        _tommySkeleton.transform.SetParent(_graphicsContainer.transform, true);
        _tommySkeleton.transform.DOLocalMove(new Vector3(0.0f, 5.0f, 0.0f), .5f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            // A dismount at game over keeps the face-first animation.
            if (!app.controller.game.isGameOver)
                _animation.PlayWalkingAnimation();
            _tommySkeleton.transform.DOLocalMoveY(0.0f, .5f).SetEase(Ease.OutBack);
            app.controller.input.canUseInput = true;
        });

        // The mount goes back to the world container, keeping its world position, so the player
        // runs on without it.
        _currentMount.transform.SetParent(_worldContainer.transform);
        _currentMount.UnMount();
        // Clearing the mount also ends any MountAnimation still waiting.
        _currentMount = null;
    }

    #region Collision detections
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Each tag is checked on its own, so one collider could trigger more than one case.
        if (col.CompareTag("Collectible"))
        {
            CollectableCollecting(col);
        }

        if (col.CompareTag("Mount"))
        {
            mountables.Add(col.GetComponent<MountObject>());
        }

        if (col.CompareTag("Obstacle"))
        {
            // Profiles that resist obstacles pass through them.
            if(!app.controller.game.currentPlayerProfile.canResistObstacle)
                app.controller.game.GameOver();
        }

        if (col.CompareTag("Crowd"))
        {
            _isInCrowd = true;
        }

        // PM contact ends the game whatever the profile.
        if(col.CompareTag("PM"))
        {
            app.controller.game.GameOver();
        }

        if(col.CompareTag("YAY"))
        {
            app.controller.game.WON();
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Mount"))
        {
            mountables.Remove(col.GetComponent<MountObject>());
        }

        if (col.CompareTag("Crowd"))
        {
            _isInCrowd = false;
        }
    }

    private void CollectableCollecting(Collider2D col)
    {
        // Disabling the collider first stops the item from counting twice during its 0.5 s shrink.
        col.enabled = false;
        _tempAmountItemsCollected++;
        app.controller.ui.SetScore(_tempAmountItemsCollected);
        col.gameObject.transform.DOScale(0, 0.5f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            Destroy(col.gameObject);
        });
    }
    #endregion
}
