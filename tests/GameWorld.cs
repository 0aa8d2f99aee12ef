using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CultureUI;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One engine world per process: each test boots the example's scene afresh, with the game's
/// statics back at their first values and its own PlayerPrefs file.
/// </summary>
public static class GameWorld
{
    static readonly Assembly s_Game = typeof(LevelManager).Assembly;
    static Dictionary<FieldInfo, object> s_FirstStatics;

    /// <summary>
    /// Clears the world and the game's singletons; PlayerPrefs starts from prefs (key, value) pairs.
    /// </summary>
    public static void Reset(params (string key, object value)[] prefs)
    {
        Host.ClearWorld();
        RestoreStatics();
        Application.systemLanguage = SystemLanguage.English;
        string file = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
        Host.SetPrefsFile(file);
        foreach (var (key, value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, value.ToString());
        }
    }

    /// <summary>
    /// Boots the scene as the example does and runs past the splash (about 3 s of game time).
    /// </summary>
    public static void Boot(params (string key, object value)[] prefs)
    {
        Reset(prefs);
        Scene.Load();
        Host.Run(3.5f);
    }

    /// <summary>
    /// A returning player: the first battle is behind them, so the menu opens.
    /// </summary>
    public static void BootToMenu(params (string key, object value)[] prefs)
    {
        var all = new List<(string, object)>(prefs) { ("UserIsInit", 1) };
        Boot(all.ToArray());
    }

    static void RestoreStatics()
    {
        if (s_FirstStatics == null)
        {
            s_FirstStatics = new Dictionary<FieldInfo, object>();
            foreach (Type type in s_Game.GetTypes())
            {
                if (type.ContainsGenericParameters)
                    continue;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                        s_FirstStatics[field] = field.GetValue(null);
                }
            }
        }
        foreach (var pair in s_FirstStatics)
            pair.Key.SetValue(null, pair.Value);
        // Every SingtonTemplet<T> instance starts again.
        foreach (Type type in s_Game.GetTypes())
        {
            if (type.IsAbstract || type.ContainsGenericParameters || type.IsValueType || type.GetConstructor(Type.EmptyTypes) == null)
                continue;
            typeof(SingtonTemplet<>).MakeGenericType(type).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
    }

    /// <summary>
    /// The active object of that name anywhere in the scene, as the pointer would find it.
    /// </summary>
    public static T Find<T>(string path) where T : Component
    {
        return GameObject.Find(path).GetComponent<T>();
    }

    public static SynthesisUI Menu()
    {
        return UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
    }

    /// <summary>
    /// A part of the battle screen, Canvas/UI_Battle/path, shown or not.
    /// </summary>
    public static Transform Battle(string path)
    {
        return GameObject.Find("Canvas").transform.Find("UI_Battle/" + path);
    }

    public static string Text(string path)
    {
        return Battle(path).GetComponent<Text>().text;
    }

    public static bool Shown(string path)
    {
        return Battle(path).gameObject.activeInHierarchy;
    }

    /// <summary>
    /// A press on the menu's start button.
    /// </summary>
    public static void StartFromMenu()
    {
        Host.Press("StartBtn");
        Host.Frame();
        Host.Release();
    }

    public static bool RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0f; t < seconds && !done(); t += 0.02f)
            Host.Frame();
        return done();
    }

    /// <summary>
    /// Holds fire half a second at a time until done, with the contacts the physics engine would
    /// report (the example's).
    /// </summary>
    public static void PlayUntil(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            Xunit.Assert.True(frame < 6000, "never reached");
            if (frame % 50 == 0)
                Host.Press();
            else if (frame % 50 == 25)
                Host.Release();
            Host.Frame();
            Scene.Contacts();
        }
        Host.Release();
        Host.Frame();
    }

    /// <summary>
    /// What the game logs while act runs.
    /// </summary>
    public static string Log(Action act)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
