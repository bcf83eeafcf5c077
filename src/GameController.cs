/*
 * Runs the game's lifecycle and drives the pm object. StartGame switches the UI and starts the
 * rhythm timer and the player. Two seconds later it sets the flag that lets Update move pm toward
 * the player each frame and scale post-processing by how close pm is. GameOver stops the timer and
 * the player and shows the game-over screen. Only reloading the scene clears the started and
 * game-over flags. The current profile, which mounts can replace, sets pm's speed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : AppBehaviour
{
    private bool _pmStarted;
    public PM pm;
    public PPControler ppController;

    private PlayerData _currentPlayerProfile;
    public PlayerData currentPlayerProfile
    {
        // Until a profile has been set, this returns the model's default profile.
        get
        {
            if (_currentPlayerProfile == null)
            {
                return app.model.defaultPlayerData;
            }
            
            return _currentPlayerProfile;
        }
    }

    private int _streak;
    
    public int streak
    {
        get { return _streak; }
    }

    private bool _gameIsStarted;
    private bool _isGameOver;

    public bool gameIsStarted
    {
        get { return _gameIsStarted; }
    }

    public bool isGameOver
    {
        get { return _isGameOver;}
    }

    private void Update()
    {
        if (_pmStarted)
        {
            var pos = pm.transform.position;
            
            // Speed is defaultMoveSpeed plus a third of maxMovementSpeed per second; with 1 and 15
            // that is 6 units per second.
            pos.x += (currentPlayerProfile.defaultMoveSpeed * Time.deltaTime) + ((currentPlayerProfile.maxMovementSpeed /3) * Time.deltaTime);
            // Keeps pm between 50 units behind the player's x and the player's x itself, so it
            // cannot pass the player.
            pos.x = Mathf.Clamp(pos.x, app.controller.input.playerMovement.transform.position.x - 50,
                app.controller.input.playerMovement.transform.position.x);


            pos.y = Mathf.Lerp(pos.y, app.controller.input.playerMovement.transform.position.y,
                Time.deltaTime * 2f);

            pm.transform.position = pos;
            
            // Strength is 1 when pm reaches the player's x, 0.5 at 5 units behind and 0 from 10
            // units on.
            var effectStrength = 1 - Mathf.Clamp01((Mathf.Abs(pos.x - app.controller.input.playerMovement.transform.position.x ) / 10));
            ppController.ControlPostProcessing(effectStrength);
        }
    }

    public void StartPM()
    {
        _pmStarted = true;
    }

    public void stopPM()
    {
        _pmStarted = false;
    }

    public void StartGame()
    {
        if (_gameIsStarted)
            return;
        
        _gameIsStarted = true;
        // Each game starts from the default profile, which replaces any profile set earlier.
        _currentPlayerProfile = app.model.defaultPlayerData;

        app.controller.ui.GotoGameScene();
        app.controller.rythm.StartTimer();
        app.controller.input.playerMovement.GameStart();
        
        DOVirtual.DelayedCall(2f, () => StartPM());
    }

    public void GameOver()
    {
        if (_gameIsStarted)
        {
            if (isGameOver)
            {
                return;
            }
            
            _isGameOver = true;
            app.controller.rythm.StopTimer();
            app.controller.input.playerMovement.GameOver();
            app.controller.ui.ShowGameOver();
        }
    }

    public void WON()
    {
        stopPM();
        pm.gameObject.SetActive(false);
    }

    public void GameRestart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ShowInfo()
    {
        if (_gameIsStarted)
        {
            return;
        }
        
        app.controller.ui.GotoInfoScene();
    }

    #region Streak management

    public void AddStreak(int amount = 1)
    {
        _streak += amount;
    }
    
    public void ResetStreak()
    {
        _streak = 0;
    }

    #endregion


    public void SetPlayerProfile(PlayerData newPlayerProfile)
    {
        _currentPlayerProfile = newPlayerProfile;
    }
}
