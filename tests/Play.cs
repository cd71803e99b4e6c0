/*
 * Base class for every test class, holding setup, teardown and the helpers the tests use. The
 * constructor resets the engine and every static the game keeps between scenes, so each test
 * starts from the same state. Dispose fails any test whose run printed a line starting with
 * Exception. Start, Level and Do drive scenes and commands, and the remaining helpers look things
 * up in the live scene.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine afresh with the example's scenes and plays typed commands.</summary>
public abstract class Play : IDisposable
{
    /// <summary>
    /// Two static events are cleared through reflection so that handlers added by an earlier test's
    /// scenes cannot fire in this one.
    /// </summary>
    protected Play()
    {
        Engine.Reset();
        Scenes.Register();
        Global.Level = Global.compLevels = Global.GP_MM = Global.Cash = Global.UIClicked = Global.QIndex = Global.RIndex = 0;
        typeof(Fade).GetField("OnFadedIn", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(ConsoliAds).GetField("onRewardedVideoAdCompletedEvent", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Screen.width = 1280;
        Screen.height = 720;
    }

    public void Dispose() { Assert.DoesNotContain(Engine.Printed, l => l.StartsWith("Exception")); }

    protected static void Start(int scene, params (string key, int value)[] prefs)
    {
        // Prefs are written before the load so the scene sees them on its first frame.
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>Starts SchoolSceneDay on that level, as the level selection does, and plays through the bus cutscene.</summary>
    protected static void Level(int level, params (string key, int value)[] prefs)
    {
        Global.Level = level;
        Time.timeScale = 1;
        Start(3, prefs);
        Do("wait 33");
    }

    protected static void Do(params string[] commands) { foreach (var c in commands) Program.Run(c); }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
    protected static T Get<T>() { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().First(); }
    protected static string Sprite(string name) { return Find(name).GetComponent<UnityEngine.UI.Image>().sprite.name; }
    protected static bool Printed(string line) { return Engine.Printed.Contains(line); }
}
