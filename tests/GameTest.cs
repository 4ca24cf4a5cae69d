using System;
using System.IO;
using System.Linq;
using DRAVOLIN.Managers;
using UnityEngine;
using Xunit;

// The scripts keep singletons and GameConstants in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays from a screen of the example, in a data folder of its own, and leaves no object
/// or static value behind.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string data = Path.Combine(Path.GetTempPath(), "heist-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
        NewRun();
    }

    public void Dispose()
    {
        NewRun();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }

    /// <summary>The game quits and starts again on the same data.</summary>
    protected static void NewRun()
    {
        Engine.Reset();
        GameConstants.LEVELNO = 1;
        GameConstants.isGameOver = GameConstants.isGameStarted = GameConstants.DemoMissionPlaying = false;
        LevelSelectionScript.next = false;
        mManagers.mHeadshotManager.headCount = 0;
    }

    protected static void Load(string scene) => Host.Start(scene);
    protected static void Click(string line) => Host.Do(line);
    protected static void Wait(float seconds) => Host.Do("wait " + seconds);
    protected static bool Reported(string line) => Engine.Reports.Contains(line);
    protected static GameObject Find(string name, int place = 1) => Engine.ActiveObjects.Where(o => o.name == name).ElementAtOrDefault(place - 1);
    protected static string TextOf(string name, int place = 1) => Find(name, place).GetComponent<UnityEngine.UI.Text>().text;
}
