using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the player does: a new run of the process with its own save folder, the
/// player's scenes, frames on the simulated clock, and what was logged.
/// </summary>
public static class Play
{
    public static readonly List<string> Log = new List<string>();

    static Play()
    {
        Application.logMessageReceived += (condition, stackTrace, type) => Log.Add(type == LogType.Log ? condition : type + ": " + condition);
    }

    /// <summary>A new start of the player; the save of the previous run is kept when asked.</summary>
    public static void Start(bool keepSave = false)
    {
        Engine.Reset();
        // A new process starts without the store connection that the last run's StoreManager kept.
        foreach (FieldInfo f in typeof(StoreManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) f.SetValue(null, null);
        if (!keepSave) Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Log.Clear();
        Scenes.Register();
        SceneManager.LoadScene("Preloader");
        Engine.Run(1f);
    }

    public static void Wait(float seconds) { Engine.Run(seconds); }

    public static MenuManager Menus { get { return MenuManager.instance; } }

    public static bool OnScreen(Menu menu) { return menu.gameObject.activeInHierarchy; }

    public static T Find<T>(string name = null) where T : Component
    {
        return Engine.Objects().Where(g => name == null || g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1)
            .Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>Sets a private field, as the inspector would.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    public static bool Logged(string text) { return Log.Any(l => l.Contains(text)); }
}
