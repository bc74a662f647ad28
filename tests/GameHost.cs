using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in this process as the example does: a fresh player (the game's statics as at process
/// start, an empty app folder), the boot scene, and frames stepped at the clock's pace so that network
/// answers arrive.
/// </summary>
public static class GameHost
{
    public static string DataPath { get; private set; }

    /// <summary>A fresh install and start of the game; keepData starts it again on the same phone.</summary>
    public static void Boot(bool keepData = false)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
        if (!keepData || DataPath == null)
            DataPath = Directory.CreateTempSubdirectory("game-test-").FullName;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        EngineLoop.Reset();
        // a new process: every static of the game as the runtime first set it
        foreach (Type t in typeof(GameData).Assembly.GetTypes())
            if (!t.IsGenericTypeDefinition) t.TypeInitializer?.Invoke(null, null);
        TipsRecorder.shown.Clear();
        Scenes.RegisterAll();
        SceneManager.LoadScene("Boot");
        Run(0.5f);
    }

    /// <summary>Runs frames for this much game time, at the clock's pace.</summary>
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            EngineLoop.Step();
            Thread.Sleep(2);
        }
    }

    /// <summary>Runs frames until the condition holds; fails after the timeout.</summary>
    public static void RunUntil(Func<bool> condition, float timeoutSeconds = 10)
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(watch.Elapsed.TotalSeconds < timeoutSeconds, "timed out waiting");
            EngineLoop.Step();
            Thread.Sleep(5);
        }
    }

    /// <summary>Presses a button: the public handler on the named object, then a few frames.</summary>
    public static void Tap(string obj, string method, string arg = null)
    {
        Program.Tap(obj, method, arg);
        Run(0.1f);
    }

    public static string LastTip { get { return TipsRecorder.shown.Count == 0 ? null : TipsRecorder.shown[TipsRecorder.shown.Count - 1]; } }
    public static string Scene { get { return SceneManager.GetActiveScene().name; } }
}
