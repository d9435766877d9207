using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a scene as the player does, with fresh in-memory prefs, and plays commands on it.</summary>
static class Scene
{
    static StringWriter output;

    public static void Start(string scene = "Main", RuntimePlatform platform = RuntimePlatform.Android, Action prefs = null)
    {
        Engine.Reset();
        Application.platform = platform;
        Analysis.IsPlaying = Analysis.IsUseRevive = false;
        prefs?.Invoke();
        output = new StringWriter();
        Console.SetOut(output);
        Player.Build(scene);
    }

    /// <summary>Runs the commands and gives what they printed.</summary>
    public static string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var command in commands)
            Player.Command(command);
        return output.ToString().Substring(from);
    }

    public static string Output { get { return output.ToString(); } }

    /// <summary>A saved run: passRow, score, best combo, revived, then (row, column, hits) blocks.</summary>
    public static string Progress(int passRow, int score, int combo, bool revived, params (int row, int col, int hits)[] blocks)
    {
        var board = new int[56];
        foreach (var b in blocks)
            board[b.row * 7 + b.col] = b.hits;
        return string.Join(",", new[] { passRow, score, combo, revived ? 1 : 0 }.Concat(board));
    }

    /// <summary>The saved run's block at (row, column).</summary>
    public static int Block(int row, int col) { return int.Parse(GameData.GameProgress.Split(',')[4 + row * 7 + col]); }

    public static BaseView Top { get { return MyCanvas.Main.Views.Peek(); } }
}
