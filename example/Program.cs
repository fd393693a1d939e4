// The example host: it does for the game's code what the engine, the loading scene and the
// player's fingers do, and prints the screen as text after each command.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using ResourcesManager;
using UnityEngine;

static class Program
{
    const float FrameLength = 1f / 30f;

    static void Main()
    {
        Watchdog.SetTimer("landing");
        var options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
        Game.runtimeData = JsonSerializer.Deserialize<RuntimeData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "player.json")), options);
        new GameObject("Loading").AddComponent<TestLoadingBegin>();
        SoftEngine.ViewController.SwitchView(ViewIndex.GUILD_MEMBER_LIST);
        PlayAndPrint(FrameLength);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
                continue;
            Console.WriteLine("> " + line);
            string[] words = line.Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            float seconds = 0.5f;
            switch (words[0])
            {
                case "tap":
                    Tap(argument);
                    break;
                case "back":
                    SoftEngine.ViewController.BackPressed();
                    break;
                case "shop":
                    Shop(int.Parse(argument));
                    break;
                case "wait":
                    seconds = float.Parse(argument, CultureInfo.InvariantCulture);
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
            PlayAndPrint(seconds);
        }
    }

    /// <summary>
    /// Taps the active button whose text holds the label, among those of the newest object on
    /// screen that holds an active button, which lies in front and takes the touch; where several
    /// do, the newest one.
    /// </summary>
    static void Tap(string label)
    {
        Button[] buttons = UnityEngine.Object.FindObjectsOfType<Button>();
        Transform front = UnityEngine.Object.FindObjectsOfType<Transform>()
            .LastOrDefault(t => t.parent == null && buttons.Any(b => b.transform.root == t));
        Button button = UnityEngine.Object.FindObjectsOfType<TextMesh>()
            .Where(t => t.transform.root == front && t.text != null && t.text.Contains(label, StringComparison.OrdinalIgnoreCase))
            .Select(t => ButtonOf(t.transform))
            .LastOrDefault(b => b != null);
        if (button == null)
            Console.WriteLine("no button holds \"" + label + "\"");
        else
            button.Tap();
    }

    /// <summary>
    /// Opens the soul purchase pop-up for that merchandise, as the soul shop menu does.
    /// </summary>
    static void Shop(int merchandiseID)
    {
        Merchandise merchandise = Game.runtimeData.merchandises.Find(m => m.merchandiseID == merchandiseID);
        if (merchandise == null)
            Console.WriteLine("no merchandise " + merchandiseID);
        else
            PrefabLoader.Load<SoulPurchasePopUpDialog>(PrefabLoader.ID.SoulPurchasePopUpDialog_Prefab).Setup(merchandise);
    }

    static Button ButtonOf(Transform transform)
    {
        for (; transform != null; transform = transform.parent)
        {
            Button button = transform.GetComponent<Button>();
            if (button != null)
                return button;
        }
        return null;
    }

    /// <summary>
    /// Plays frames, then prints each object on screen (the view, then what lies over it) with its
    /// texts top to bottom.
    /// </summary>
    static void PlayAndPrint(float seconds)
    {
        Host.Play(seconds, FrameLength);
        Console.WriteLine("---- screen: " + SoftEngine.ViewController.currentViewIndex + " ----");
        foreach (var group in UnityEngine.Object.FindObjectsOfType<TextMesh>()
                     .Where(t => !string.IsNullOrEmpty(t.text))
                     .GroupBy(t => t.transform.root))
        {
            Console.WriteLine("[" + group.Key.name + "]");
            foreach (var text in group.OrderByDescending(t => t.transform.position.y).ThenBy(t => t.transform.position.x))
                Console.WriteLine("  " + text.text.Replace("\n", "\n  "));
        }
        Console.WriteLine("----------------");
    }
}
