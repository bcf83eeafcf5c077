/*
 * Turns Rewired input events for player 0 into game actions. Awake registers one delegate on the
 * update loop, and every case checks GetButtonDown, so holding a button triggers its action once.
 * While a game is running and not over, only movement actions reach PlayerMovement, and
 * canUseInput can mute them. At other times only starting the game, toggling the UI and restarting
 * are handled.
 */
using Rewired;
using UnityEngine;
using Player = Rewired.Player;

public class InputController : AppBehaviour
{
    private int _playerID = 0;

    
    [HideInInspector]
    public bool canUseInput = true;
    public float moveForwardVelocity = 0;

    private Player _rewiredPlayer;

    public PlayerMovement playerMovement;

    private void Awake()
    {
        _rewiredPlayer = ReInput.players.GetPlayer(_playerID);
        
        _rewiredPlayer.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update);
    }

    


    #region OnInput
    private void OnInputUpdate(InputActionEventData obj)
    {
        // The two branches are exclusive: gameplay actions are ignored before the start and after
        // game over, and menu actions are ignored during play.
        if (app.controller.game.gameIsStarted && !app.controller.game.isGameOver)
        {
            if (canUseInput)
            {
                switch (obj.actionName)
                {
                    case "Run":
                        // GetButtonDown limits the handler to the frame in which the button is
                        // pressed.
                        if (_rewiredPlayer.GetButtonDown(obj.actionName))
                        {
                            _RunInputHandler();
                        }

                        break;

                    case "Jump":
                        if (_rewiredPlayer.GetButtonDown(obj.actionName))
                        {
                            playerMovement.Jump();
                        }

                        break;
                    
                    case "JumpDown":
                        if (_rewiredPlayer.GetButtonDown(obj.actionName))
                        {
                            playerMovement.JumpDown();
                        }
                        
                        break;

                    case "Mash":
                        break;
                    
                    case "Mount":
                        
                        if (_rewiredPlayer.GetButtonDown(obj.actionName))
                        {
                            playerMovement.Mount();
                        }
                        
                        break;
                    
                    case "Dismount":
                        if (_rewiredPlayer.GetButtonDown(obj.actionName))
                        {
                            playerMovement.UnMount();
                        }

                        break;
                }
            }
        }
        else
        {
            switch (obj.actionName)
            {
                // GameController ignores StartGame once a game has started, so after game over
                // only Restart gets play going again, by reloading the scene.
                case "StartGame":
                    if (_rewiredPlayer.GetButtonDown(obj.actionName))
                    {
                        app.controller.game.StartGame();
                    }
                    
                    break;
                
                case "ToggleUI":
                    if (_rewiredPlayer.GetButtonDown(obj.actionName))
                    {
                        app.controller.ui.Toggle();
                    }
                    break;

                case "Restart":
                    if (_rewiredPlayer.GetButtonDown(obj.actionName))
                    {
                        Debug.Log("Restart");
                        app.controller.game.GameRestart();
                    }
                    break;
            }
        }
    }
#endregion
    
    private void _RunInputHandler()
    {
        // The rhythm sine is passed as its magnitude, from 0 to 1: a Run press at a sine peak
        // passes 1, and one at a zero crossing passes 0.
        playerMovement.PlayerMove(Mathf.Abs(app.controller.rythm.rythmTimer));
    }
}
