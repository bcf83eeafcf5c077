// The host's part for the example: it registers and loads the scene, runs frames of 1/60 s, and reads
// typed commands, one a line, printing after each one line of what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    public const float FrameTime = 1 / 60f;
    static readonly string[] _actions = { "StartGame", "Run", "Jump", "JumpDown", "Mount", "Dismount", "ToggleUI", "Restart" };

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Load();
        Console.WriteLine(Status());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (line.Trim().Length > 0)
                Console.WriteLine(Command(line));
        }
    }

    public static void Load()
    {
        Engine.scenes[ExampleScene.Name] = ExampleScene.Build;
        SceneManager.LoadScene(ExampleScene.Name);
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            Engine.Frame(FrameTime);
    }

    /// <summary>Carries out a typed command: an action is pressed, Info clicks the menu's info button,
    /// "wait S" runs S seconds. Gives the screen's line after it, or says that the command is unknown.</summary>
    public static string Command(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            Wait(seconds);
        }
        else if (words.Length == 1 && words[0] == "Info")
        {
            Object.FindObjectOfType<MainApplication>().controller.game.ShowInfo();
            Wait(FrameTime);
        }
        else if (words.Length == 1 && _actions.Contains(words[0]))
        {
            ReInput.players.GetPlayer(0).Press(words[0]);
            Wait(FrameTime);
        }
        else
        {
            return "unknown command: " + line.Trim();
        }
        return Status();
    }

    public static string Status()
    {
        var app = Object.FindObjectOfType<MainApplication>().controller;
        var player = app.input.playerMovement.transform.position;
        var pm = app.game.pm;
        Camera.main.GetComponent<PostProcessVolume>().profile.TryGetSettings(out ChromaticAberration effect);
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:0.00} x={1:0.00} y={2:0.00} beat={3:0.00} speed={4:0.00} streak={5} score={6} anim={7} menu={8} gameover={9} started={10} over={11} pm={12} effect={13:0.00}",
            Time.time, player.x, player.y, app.rythm.rythmTimer, app.input.moveForwardVelocity, app.game.streak,
            Object.FindObjectOfType<TextMeshProUGUI>().text, ExampleScene.tommy.state.GetCurrent(0).animationName,
            !app.ui.mainMenuUI.gameObject.activeSelf ? "hidden" : ExampleScene.title.activeSelf ? "title" : ExampleScene.info.activeSelf ? "info" : "empty",
            app.ui.GameOver.gameObject.activeSelf ? "shown" : "hidden", app.game.gameIsStarted ? "yes" : "no", app.game.isGameOver ? "yes" : "no",
            pm.gameObject.activeSelf ? pm.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture) : "hidden", effect.intensity.value);
    }
}
