// The start: the game's first scene, the main menu, on the engine stand-in. It does the engine's
// part and no more: builds the objects the menu scripts look up, attaches the real scripts, runs
// frames, and takes keys from standard input, one per line: return, shift, or wait SECONDS.
using System;
using UnityEngine;

public static class MainMenu
{
    /// <summary>Builds the menu scene as the scene file would: the board, the heart, the waves and the camera.</summary>
    public static GameObject Build()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();

        var heart = new GameObject("Select Heart");
        heart.transform.position = new Vector3(-3.5f, 0, 0);
        heart.AddComponent<SpriteRenderer>().enabled = false;

        foreach (var (name, y) in new[] { ("Wave 1", -5.8f), ("Wave 2", -3.8f) })
        {
            var wave = new GameObject(name);
            wave.transform.position = new Vector3(-2.57f, y, 0);
            wave.AddComponent<SpriteRenderer>();
            wave.AddComponent<Rigidbody>();
            wave.AddComponent<Waterfall>();
        }

        var crest = new GameObject("Cresting Wave");
        crest.AddComponent<SpriteRenderer>();
        crest.AddComponent<CrestWave>();

        var board = new GameObject("Menu Board");
        board.AddComponent<SpriteRenderer>();
        var swap = board.AddComponent<BackgroundSwap>();
        swap.screen1 = new Sprite("screen1");
        swap.screen2 = new Sprite("screen2");
        swap.screen3 = new Sprite("screen3");
        swap.screen4 = new Sprite("screen4");
        var menu = board.AddComponent<MenuInput>();
        menu.selectionScreen = new Sprite("selectionScreen");
        menu.selection_changed_sound_clip = new AudioClip("selection_changed");
        return board;
    }

    public static void Main()
    {
        EngineHost.Reset("MainMenu");
        EngineHost.Echo = Console.WriteLine;
        GameObject board = Build();
        GameObject heart = GameObject.Find("Select Heart");
        EngineHost.Step();
        string last = Describe(board, heart);
        Console.WriteLine(last);
        string line;
        while (EngineHost.LoadedScenes.Count == 0 && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "return") { EngineHost.Press(KeyCode.Return); EngineHost.Step(); }
            else if (words[0] == "shift") { EngineHost.Press(KeyCode.LeftShift); EngineHost.Step(); }
            else if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], System.Globalization.NumberStyles.Float,
                         System.Globalization.CultureInfo.InvariantCulture, out float seconds)) EngineHost.Run(seconds);
            else { Console.WriteLine("keys: return, shift, or wait SECONDS"); continue; }
            string now = Describe(board, heart);
            if (now != last) Console.WriteLine(now);
            last = now;
        }
    }

    private static string Describe(GameObject board, GameObject heart)
    {
        var sprite = board.GetComponent<SpriteRenderer>().sprite;
        bool menu = sprite != null && sprite.name == "selectionScreen";
        return menu
            ? $"mode screen: heart at {heart.transform.position}"
            : $"title screen: board {(sprite == null ? "blank" : sprite.name)}, waves falling";
    }
}
