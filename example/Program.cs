// The start: builds the game's scenes by build index and runs frames from commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string Usage = "usage: press KEY | hold KEY [KEY...] N | wait N | click OBJECT METHOD | show   (a frame is 0.02 s)";

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Boot(Scenes.BuildList);
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;) Run(line);
    }

    /// <summary>Runs one command line; one that can't be read gets the usage line.</summary>
    public static void Run(string line)
    {
        switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            case ["press", var key] when Keys([key]) is { } keys:
                Frames(1, keys);
                break;
            case ["hold", .. var names, var count] when names.Length > 0 && Keys(names) is { } keys && int.TryParse(count, out int n):
                Frames(n, keys);
                break;
            case ["wait", var count] when int.TryParse(count, out int n):
                Frames(n, new HashSet<KeyCode>());
                break;
            case ["click", var name, var methodName]:
                Click(name, methodName);
                break;
            case ["show"]:
                Show();
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    /// <summary>The named keys, or null when a name is no KeyCode.</summary>
    static HashSet<KeyCode> Keys(string[] names) =>
        names.All(name => Enum.IsDefined(typeof(KeyCode), name)) ? names.Select(Enum.Parse<KeyCode>).ToHashSet() : null;

    /// <summary>Runs n frames with the keys held, going down in the first.</summary>
    static void Frames(int n, HashSet<KeyCode> held)
    {
        for (int i = 0; i < n && !Application.hasQuit; i++) Engine.Frame(i == 0 ? held : new HashSet<KeyCode>(), held);
    }

    /// <summary>What a UI button's onClick does: calls a public method of a script on the active object, within a frame.</summary>
    static void Click(string name, string methodName)
    {
        foreach (var script in GameObject.Find(name)?.GetComponents<MonoBehaviour>() ?? [])
        {
            var method = script.GetType().GetMethod(methodName, Type.EmptyTypes);
            if (method == null) continue;
            try
            {
                method.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name} in {script.GetType().Name}.{methodName}: {e.InnerException.Message}");
            }
            Frames(1, new HashSet<KeyCode>());
            return;
        }
        Console.WriteLine($"no active object {name} with a public method {methodName}");
    }

    /// <summary>What a player sees and hears: each object active in the hierarchy.</summary>
    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex} timeScale {Time.timeScale}");
        foreach (var gameObject in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            var transform = gameObject.transform;
            var line = $"{gameObject.name} at ({Number(transform.position.x)}, {Number(transform.position.y)}) rot {Number(transform.eulerAngles.z)} scale {transform.localScale.x}";
            if (gameObject.GetComponent<Image>() is { sprite: { } sprite }) line += " sprite " + sprite.name;
            if (gameObject.GetComponent<Animator>() is { lastTrigger: { } trigger }) line += " trigger " + trigger;
            if (gameObject.GetComponent<AudioSource>() is { isPlaying: true } source) line += " playing " + source.clip.name;
            if (gameObject.GetComponent<AreaEffector2D>() is { } effector) line += " force " + effector.forceMagnitude;
            Console.WriteLine(line);
        }
    }

    /// <summary>Two decimals, with no negative zero.</summary>
    static string Number(float value) => (Math.Round(value, 2) + 0.0).ToString();
}
