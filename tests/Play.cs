using System;
using System.IO;
using CalneNor;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays a scene through the host as a player would, with unpaced frames and a fresh data folder.
public sealed class Play : IDisposable
{
    public readonly StringWriter Output = new StringWriter();
    public readonly Runner Runner;
    public readonly string DataDir;

    public Play(int scene)
    {
        DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Runner = new Runner(Output) { Paced = false };
        Runner.Start(scene);
    }

    // Empty saved data, and the statics a new process starts with (they survive scene loads, and
    // so the tests).
    public static void NewProcess()
    {
        World.inGame = false;
        World.gameStarted = false;
        World.tutorialMode = false;
        World.newPainting = -1;
        World.recipientAnimal = -1;
        SavedData.Clear();
    }

    // Fresh saved data with the given keys set first, as the room would have left them, then the
    // scene's first tenth of a second.
    public static Play Start(int scene, (string key, string value)[] saved)
    {
        SavedData.Clear();
        foreach (var (key, value) in saved)
        {
            SavedData.SetString(key, value);
        }
        var play = new Play(scene);
        play.Do("wait 0.1");
        return play;
    }

    public Play Do(string commands)
    {
        foreach (var line in commands.Split('\n'))
        {
            Runner.Run(line);
        }
        return this;
    }

    // Runs frames until the scene's game object is gone with its scene; true when an ad was on
    // screen while the old scene still ran.
    public bool LeavesAfterAnAd(UnityEngine.Object game)
    {
        bool adShown = false;
        for (int i = 0; i < 100 && game != null; i++)
        {
            adShown |= AdServices.state == AdServices.AdStates.AdDisplaying;
            Do("wait 0.05");
        }
        return adShown;
    }

    // The lines "show" prints now.
    public string Show()
    {
        var text = new StringWriter();
        GameHost.Show.Print(text);
        return text.ToString();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
