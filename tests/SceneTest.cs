/*
 * Base for scene tests: construction calls Program.Load, static properties reach the player
 * through the MainApplication's controller, and helpers send commands in order, step frames until
 * a condition holds, and capture console output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in holds one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scene from a fresh load, through the program's own commands.</summary>
public abstract class SceneTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Program.Load runs before every test.
    /// </summary>
    protected SceneTest()
    {
        Program.Load();
    }

    protected static ApplicationController App => Object.FindObjectOfType<MainApplication>().controller;
    protected static PlayerMovement Player => App.input.playerMovement;
    protected static Vector3 At => Player.transform.position;

    protected static string Do(params string[] commands)
    {
        // With no commands this stays null; otherwise only the last command's status is returned.
        string status = null;
        foreach (var command in commands)
            status = Program.Command(command);
        return status;
    }

    protected static void Until(Func<bool> done, float seconds = 10)
    {
        // With the default 10 seconds and a frame time of 0.5, at most 20 waits pass before the
        // assertion fails.
        for (float waited = 0; !done(); waited += Program.FrameTime)
        {
            Assert.True(waited < seconds, "timed out");
            Program.Wait(Program.FrameTime);
        }
    }

    protected static string Logged(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            // Restoring in finally keeps later output on the original writer even when the action
            // throws.
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
