using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
        RestoreStatics();
        TipsRecorder.shown.Clear();
        Scenes.RegisterAll();
        SceneManager.LoadScene("Boot");
        Run(0.5f);
    }

    static List<(FieldInfo field, object value)> initial;

    /// <summary>A new process: every static of the game (and of the SDK stand-ins) as first set.</summary>
    static void RestoreStatics()
    {
        if (initial == null)
        {
            initial = new List<(FieldInfo, object)>();
            foreach (Assembly a in new[] { typeof(GameData).Assembly, typeof(PublicSDKAndroid).Assembly })
                foreach (Type t in a.GetTypes())
                    if (!t.IsGenericTypeDefinition)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsLiteral && !f.IsInitOnly) initial.Add((f, Copy(f.GetValue(null))));
        }
        foreach (var (f, v) in initial) f.SetValue(null, Copy(v));
    }
    static object Copy(object v)
    {
        if (v is Array a) return a.Clone();
        if (v is IList list && v.GetType().IsGenericType)
        {
            var c = (IList)Activator.CreateInstance(v.GetType());
            foreach (var x in list) c.Add(x);
            return c;
        }
        if (v is IDictionary d && v.GetType().IsGenericType)
        {
            var c = (IDictionary)Activator.CreateInstance(v.GetType());
            foreach (DictionaryEntry x in d) c.Add(x.Key, x.Value);
            return c;
        }
        return v;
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

    /// <summary>The guide's dialogue on screen, tapped through line by line until its step ends.</summary>
    public static void TapThroughDialogue()
    {
        RunUntil(() => GameObject.Find("TalkingControl") != null);
        int step = GameData.guideProgress;
        for (int i = 0; i < 10 && GameData.guideProgress == step; i++)
        {
            Run(0.6f);
            Tap("TalkingControl", "next");
        }
    }

    public static string LastTip { get { return TipsRecorder.shown.Count == 0 ? null : TipsRecorder.shown[TipsRecorder.shown.Count - 1]; } }
    public static string Scene { get { return SceneManager.GetActiveScene().name; } }
}
