/*
 * Forwards game-flow requests from GameController and InputController to the main menu, in-game
 * and game-over UI components.
 */
using UnityEngine;

public class UIController : AppBehaviour
{
    public MainMenuUI mainMenuUI;
    public InGameMenuUI gameUI;
    public GameOver GameOver;

    public void GotoGameScene()
    {
        mainMenuUI.HideTitle(false);
    }

    public void SetScore(int score)
    {
        gameUI.SetScore(score);
    }

    public void GotoInfoScene()
    {
        mainMenuUI.ShowInfo();
    }

    public void Toggle()
    {
        mainMenuUI.Toggle();
    }

    public void ShowGameOver()
    {
        GameOver.Show();
    }
}
