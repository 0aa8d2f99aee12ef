using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game: dotnet run --project example -- [seconds of game time] [PlayerPrefs file]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
        Host.SetPrefsFile(args.Length > 1 ? args[1] : "game.prefs");
        Scene.Load();
        Host.Run(seconds);
        Console.WriteLine("Ran " + seconds + " s of game time.");
    }
}
