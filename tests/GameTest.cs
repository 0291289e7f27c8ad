using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host afresh, as a new run of the program, with PlayerPrefs in a folder of
/// its own and the console's lines kept in Output.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Output);
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        NewRun();
    }

    // What a new run of the program starts with: no game state in memory.
    protected static void NewRun()
    {
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SaveData.Instance = null;
        GameHost.Start();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) GameHost.Execute(line);
    }

    // From the main menu, Play at this level; the scene loads and starts in one frame.
    protected static void Play(int level)
    {
        GameManager.Instance.CurrentLevel = level;
        Run("click MainMenu PlayBtn", "wait 0.02");
    }

    protected static void PickAndDrop(string vehicle, int level)
    {
        Run("touch " + vehicle + " Level" + level + "Pick", "wait 5", "touch " + vehicle + " Level" + level + "Drop", "wait 8");
    }

    // Still playing now, lost within the wait, and LevelFailed shown the controller's DelayTime
    // (1 s) later.
    protected static void AssertLostWithin(string seconds)
    {
        Assert.Null(Status);
        Run("wait " + seconds);
        Assert.Equal("Loose", Status);
        Run("wait 1");
        Assert.True(Active("LevelFailed"));
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static bool Active(string name) { return GameObject.Find(name) != null; }
    protected static float Alpha(string name) { return Find(name).GetComponent<CanvasGroup>().alpha; }
    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
    protected static string Status { get { return GameManager.Instance.GameStatus; } }
}
