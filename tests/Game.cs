/*
 * Plays the game the way a player would by starting Host.dll in a child dotnet process with a
 * scene name, writing the commands to its standard input one per line and returning everything it
 * printed. PLAYERPREFS_DIR points the game at a folder that Prefs creates and Progress helps fill
 * with saved level rows; Saved reads a key back after the run. Levels and Solution read
 * Levels.json beside the test assembly and turn a level's hint steps into move commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MatchThree;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

/// <summary>Runs the start program on typed input, as a player would, and reads what it printed.</summary>
static class Game
{
    /// <summary>A new PlayerPrefs folder; with lines (key, tab, value), those of a player who has
    /// played before (the first-run setup is done, Sound on).</summary>
    public static string Prefs(params string[] lines)
    {
        var dir = Path.Combine(Path.GetTempPath(), "rollaball-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // With no lines no file is written, so the game starts as on a first run; otherwise the
        // setup and Sound lines come before the caller's lines.
        if (lines.Length > 0) File.WriteAllLines(Path.Combine(dir, "playerprefs.txt"), new[] { "PlayerPrefsSetup\t1", "Sound\t1" }.Concat(lines));
        return dir;
    }

    /// <summary>Saved progress: category, level, stars, moves for each played level.</summary>
    public static string Progress(params int[][] levels)
    {
        // Each row is category, level, stars, moves: {0, 3, 2, 5} becomes LevelId 3, CategoryId 0,
        // nStar 2, nMoves 5.
        return "PlayerData\t" + JsonConvert.SerializeObject(levels.Select(l => new { LevelId = l[1], CategoryId = l[0], nStar = l[2], nMoves = l[3] }));
    }

    public static string RunScene(string prefs, string scene, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" " + scene)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.Environment["PLAYERPREFS_DIR"] = prefs;
        using (var process = Process.Start(start))
        {
            // Closing stdin after the last command ends the game's input; stdout is read to the
            // end before WaitForExit so a full pipe cannot stall the child.
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    public static string Run(string prefs, params string[] commands)
    {
        return RunScene(prefs, "MainMenuScene", commands);
    }

    /// <summary>What the program printed for its last command.</summary>
    public static string Last(string output)
    {
        // The result starts with the "\n> " marker itself; output with no marker makes LastIndexOf
        // return -1 and Substring throw.
        return output.Substring(output.LastIndexOf("\n> ", StringComparison.Ordinal));
    }

    public static string Saved(string prefs, string key)
    {
        // Matching the key plus a tab keeps one key from matching a longer key that starts with
        // it; an absent key gives null.
        var line = File.ReadAllLines(Path.Combine(prefs, "playerprefs.txt")).FirstOrDefault(l => l.StartsWith(key + "\t"));
        return line == null ? null : line.Substring(key.Length + 1);
    }

    static readonly JsonSerializerSettings settings = new JsonSerializerSettings { Converters = { new StringEnumConverter() } };

    static JObject Data { get { return JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Levels.json"))); } }

    public static IEnumerable<RollABallLevel> Levels(string category)
    {
        // Searches every category group and then the endless group; an unknown category name makes
        // First throw.
        var groups = Data["CategoryGroups"].Concat(new[] { Data["EndlessGroup"] });
        var data = groups.SelectMany(g => g["Categories"]).First(c => (string)c["CategoryName"] == category);
        return data["RollABallLevels"].Select(l => JsonConvert.DeserializeObject<RollABallLevel>(l.ToString(), settings));
    }

    /// <summary>The moves that take back the level's hint steps, last step first.</summary>
    public static string[] Solution(RollABallLevel level)
    {
        // Each step moves the tile at point2 toward point1, the direction being their SubAsBitmask
        // cast to the enum, so (1,1) against (2,1) gives bit 1.
        return Enumerable.Reverse(level.HintSteps).Select(step =>
        {
            var from = level.GetPointFromIndex(step.point2);
            var direction = (RAB_DirectionEnum)from.SubAsBitmask(level.GetPointFromIndex(step.point1));
            return "move " + from.Col + " " + from.Row + " " + direction;
        }).ToArray();
    }

    public static string[] Solution(string category, int level)
    {
        // Level numbers are 1-based, so level 1 is the first entry in the category.
        return Solution(Levels(category).ElementAt(level - 1));
    }

    public static string[] Then(this string[] first, params string[] more)
    {
        return first.Concat(more).ToArray();
    }
}
