using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the game scene, runs 50 frames a second of game time and reads
/// the player's commands from standard input, one a line, printing the screen after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Load();
        PrintScreen();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            PrintScreen();
        }
    }

    /// <summary>Builds the scene and runs its first frame.</summary>
    public static void Load()
    {
        Engine.buildScene = GameScene.Build;
        Engine.Load();
        Engine.Frame();
    }

    /// <summary>
    /// "wait SECONDS" runs that many seconds of frames; "key Escape" presses Escape for one frame;
    /// "OBJECT METHOD" calls METHOD on the scripts of the active object named OBJECT, as a UI
    /// button does, and runs one frame.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length != 2)
        {
            Console.WriteLine("commands: wait SECONDS, key Escape, OBJECT METHOD");
        }
        else if (words[0] == "wait")
        {
            for (int frames = (int)Math.Round(double.Parse(words[1]) / Engine.FrameTime); frames > 0 && !Engine.quit; frames--) Engine.Frame();
        }
        else if (words[0] == "key")
        {
            Input.keyDown = Enum.Parse<KeyCode>(words[1]);
            Engine.Frame();
        }
        else
        {
            GameObject target = GameObject.Find(words[0]);
            bool pressed = target != null && target.components.OfType<MonoBehaviour>().ToList().Count(script => Engine.Send(script, words[1])) > 0;
            if (!pressed) Console.WriteLine("no active " + words[0] + " with " + words[1]);
            Engine.Frame();
        }
    }

    /// <summary>Each active object under Canvas, with its text, and each active horse with its position.</summary>
    static void PrintScreen()
    {
        GameObject canvas = GameObject.Find("Canvas");
        foreach (Transform panel in canvas.transform.children.Where(panel => panel.gameObject.activeSelf))
        {
            Console.WriteLine("  " + panel.gameObject.name);
            foreach (Text label in panel.children.Where(child => child.gameObject.activeSelf).Select(child => child.GetComponent<Text>()))
                Console.WriteLine("    " + label.gameObject.name + ": " + label.text);
        }
        foreach (GameObject horse in GameObject.FindGameObjectsWithTag("Player"))
            Console.WriteLine("  " + horse.name + " at " + horse.transform.position);
        Console.WriteLine();
    }
}
