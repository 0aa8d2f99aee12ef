/*
 * Runs the game without a screen. It points Host at a prefs file, loads the scene, then loops in
 * steps that count as 0.1 s each, and each step runs five Host.Frame calls. After every step it
 * reads a fixed set of facts from the scene and UI. The seen dictionary lasts across all steps and
 * holds the last value printed for each fact key, so a line appears only when a value changes.
 * Facts is lazy, so each fact reads the scene only when it is enumerated, which is after that
 * step's frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CultureUI;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.AppLovin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game: dotnet run --project example -- [seconds of game time] [PlayerPrefs file] [fire]
/// Prints the game's log, and a line whenever what the player would see changes. With "fire",
/// the player's finger holds the screen half of every second, and the contacts the physics
/// engine would report reach the game.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Parsed with the invariant culture, so "2.5" reads the same in every locale; with no
        // argument the run lasts 10 s.
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
        Host.SetPrefsFile(args.Length > 1 ? args[1] : "game.prefs");
        Scene.Load();
        bool fire = args.Length > 2 && args[2] == "fire";
        var seen = new Dictionary<string, string>();
        // With 10 s, steps 0 to 99 run: 100 * 0.1f is slightly above 10 in float, so the loop
        // stops there.
        for (int step = 0; step * 0.1f < seconds; step++)
        {
            // The press comes at steps 0, 10, 20 (0.0 s, 1.0 s, ...) and the release at steps 5,
            // 15 (0.5 s, 1.5 s, ...), so the finger is down for the first five steps of each ten.
            if (fire && step % 10 == 0)
                Host.Press();
            else if (fire && step % 10 == 5)
                Host.Release();
            for (int frame = 0; frame < 5; frame++)
            {
                Host.Frame();
                // Contacts are pushed after every single frame, not once per step, so collisions
                // between frames are not missed.
                if (fire)
                    Scene.Contacts();
            }
            foreach (var fact in Facts())
            {
                // On the first step every key is new, so every fact prints once; after that only
                // changed values print.
                if (!seen.TryGetValue(fact.Key, out string last) || last != fact.Value)
                    Console.WriteLine("[Seen " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s] " + fact.Key + ": " + fact.Value);
                seen[fact.Key] = fact.Value;
            }
        }
        Console.WriteLine("Ran " + seconds + " s of game time.");
    }

    static IEnumerable<KeyValuePair<string, string>> Facts()
    {
        GameObject splash = GameObject.Find("Splash");
        yield return Fact("splash", splash == null ? "gone" : "alpha " + splash.GetComponent<StartManager>().BG.color.a.ToString("0.0", CultureInfo.InvariantCulture));
        yield return Fact("GameStart", splash == null ? "-" : splash.GetComponent<GameStart>().enabled ? "enabled" : "disabled");
        foreach (string manager in new[] { "levelManager", "particeManager", "uiEffectManager" })
            yield return Fact(manager, GameObject.Find(manager) != null ? "created" : "-");
        yield return Fact("ads", "initialised " + MobileAds.Initialized + ", AppLovin " + AppLovin.Initialized);
        // UIManager.Instance is checked first, so before the UI system exists the menu counts as
        // hidden.
        SynthesisUI menu = UIManager.Instance == null ? null : UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
        yield return Fact("menu", menu == null || !menu.transform.Find("Panel").gameObject.activeInHierarchy ? "hidden"
            : "shown, " + Text(menu.transform, "LevelNum") + ", money " + Text(menu.transform, "MoneyTxt"));
        GameObject battle = GameObject.Find("Canvas/UI_Battle");
        yield return Fact("battle", battle == null ? "-" : Text(battle.transform, "Global/LevelInfo/LevelNum") + " " + Text(battle.transform, "Global/LevelInfo/LevelPro") + ", gold " + Text(battle.transform, "Global/GoldInfo/Gold"));
        yield return Fact("result", GameObject.Find("Canvas/UI_Battle/BigLevel") == null ? "-" : "shown, gold " + Text(battle.transform, "BigLevel/PowerBg/PowerNum"));
    }

    static string Text(Transform root, string path)
    {
        Transform t = root.Find(path);
        // A missing child path gives an empty string, so the fact still prints and shows the blank
        // field.
        return t == null ? "" : t.GetComponent<Text>().text;
    }

    static KeyValuePair<string, string> Fact(string key, string value)
    {
        return new KeyValuePair<string, string>(key, value);
    }
}
