// Plays a fresh game through the example's build list and commands, and reads what it prints.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    static readonly StringWriter output = new StringWriter();

    /// <summary>A fresh game after the menu's first frame, then in the given scene as a level's load takes it there.</summary>
    public static void Start(int scene)
    {
        // Progress lives in GameManagerScript's statics; a fresh game starts them as a new process does.
        foreach (var field in typeof(GameManagerScript).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            field.SetValue(null, field.GetValue(null) is bool[] seen ? new bool[seen.Length] : null);
        Engine.Boot(Scenes.BuildList);
        Console.SetOut(output);
        Run("wait 1");
        if (scene == 0) return;
        SceneManager.LoadScene(scene);
        Run("wait 1");
    }

    /// <summary>The level with its tutorial dismissed and the walk-in done: the player stands at (0, 0).</summary>
    public static void Ready(int scene)
    {
        Start(scene);
        Run(scene == 1 ? ["wait 85"] : ["press Space", "wait 84"]);
    }

    /// <summary>What the commands print.</summary>
    public static string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands) Program.Run(command);
        return output.ToString();
    }

    /// <summary>The last printed line about an object (or the scene line), or null.</summary>
    public static string Line(this string printed, string name) => printed.Split('\n').LastOrDefault(l => l.StartsWith(name + " "));
}
