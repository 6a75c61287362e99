using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start does and drives it with the player's commands.</summary>
static class Play
{
    static StringWriter output;

    /// <summary>A fresh start at the main menu, with no stored settings and a seeded Random.</summary>
    public static void Start()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Engine.quit = false;
        output = new StringWriter();
        Console.SetOut(output);
        Program.Load();
    }

    /// <summary>A fresh start, then the mode's button once the sound has woken.</summary>
    public static void Mode(string button)
    {
        Start();
        Do("wait 1.1", "GUIManager " + button);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    /// <summary>What the game printed since the start: sounds, ads, shares and addresses.</summary>
    public static string Printed { get { return output.ToString(); } }

    public static GUIManager Gui { get { return GUIManager.GuiInstance; } }

    public static Vector3 At(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    /// <summary>An instance of a prefab of the scene, ahead of the named horse.</summary>
    public static GameObject Ahead(GameObject prefab, string horse, float x, float ahead)
    {
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, At(horse).z + ahead), Quaternion.identity);
    }

    public static GameObject Hurdle(int index, string horse, float x, float ahead)
    {
        return Ahead(Gui.obstaclesGeneration.GetComponent<ObstaclesGenerator>().randomallobstacles[index], horse, x, ahead);
    }

    public static int Count(string text)
    {
        return Printed.Split(text).Length - 1;
    }
}
