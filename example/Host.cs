// Stands in for the Unity player: builds the scenes' objects in code, sends the scripts their messages
// and takes the player's actions as typed lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Water;

public static class Host
{
    // Each action names the object that takes it and the method it calls.
    private static readonly Dictionary<string, (string Target, string Method)> Actions = new Dictionary<string, (string, string)>
    {
        ["laps"] = ("Menu", "SetNumberOfLaps"),
        ["time"] = ("Menu", "LoadMainScreen"),
        ["play"] = ("Menu", "LoadMainScreen"),
        ["intro"] = ("Menu", "LoadIntroScreen"),
        ["exit"] = ("Menu", "ExitGame"),
        ["pause"] = ("StartPoint", "PauseGame"),
        ["resume"] = ("StartPoint", "StartAgain"),
        ["start"] = ("StartPoint", "OnTriggerEnter"),
        ["midpoint"] = ("Midpoint", "OnTriggerEnter"),
    };

    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    public static void Run(TextReader input, TextWriter output)
    {
        Time.time = 0;
        Application.hasQuit = false;
        SceneManager.LoadScene("intro");
        for (var line = ""; line != null && !Application.hasQuit; line = input.ReadLine())
        {
            Act(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Frame(0);
            foreach (var gameObject in GameObject.Scene)
            {
                output.WriteLine(gameObject.name + ": " + Shows(gameObject));
            }
            output.WriteLine();
        }
    }

    private static void Act(string[] words)
    {
        var hasNumber = int.TryParse(words.ElementAtOrDefault(1), out var number);
        if (words.FirstOrDefault() == "wait")
        {
            for (var frame = 0; frame < number * 10; frame++)
            {
                Frame(0.1f);
            }
        }
        else if (words.Length > 0 && Actions.TryGetValue(words[0], out var action))
        {
            var value = action.Method == "OnTriggerEnter" ? GameObject.Find("Car")?.GetComponent<Collider>() : hasNumber ? (object)number : null;
            GameObject.Find(action.Target)?.SendMessage(action.Method, value);
        }
    }

    private static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        foreach (var gameObject in GameObject.Scene)
        {
            gameObject.SendMessage("Update");
        }
        var scene = SceneManager.sceneToLoad;
        if (scene == null)
        {
            return;
        }
        SceneManager.sceneToLoad = null;
        GameObject.Scene.Clear();
        Build(scene);
        foreach (var message in new[] { "Awake", "Start" })
        {
            GameObject.Scene.ForEach(gameObject => gameObject.SendMessage(message));
        }
        Frame(deltaTime);
    }

    private static void Build(string scene)
    {
        new GameObject("Menu").AddComponent<StartExitGame>();
        if (scene == "intro")
        {
            foreach (var laps in new[] { "1", "3", "5" })
            {
                new GameObject(laps) { tag = "LapsButton" }.AddComponent<Button>();
            }
            return;
        }
        foreach (var name in new[] { "LapsTextbox", "TimeLeftTextbox", "FinishMessageTextbox" })
        {
            new GameObject(name).AddComponent<Text>();
        }
        new GameObject("GameFinishPanel");
        var car = new GameObject("Car") { tag = "Player" };
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        new GameObject("StartPoint").AddComponent<StartPoint>()._car = car;
        new GameObject("Midpoint").AddComponent<Midpoint>();
        var water = new GameObject("Water");
        water.AddComponent<WaterBasic>();
        var material = new Material();
        material.SetVector("WaveSpeed", new Vector4(19, 9, -16, -7));
        material.SetFloat("_WaveScale", 0.1f);
        water.AddComponent<Renderer>().sharedMaterial = material;
    }

    private static string Shows(GameObject gameObject)
    {
        var color = gameObject.GetComponent<Button>()?.colors.normalColor;
        var offset = gameObject.GetComponent<Renderer>()?.sharedMaterial.GetVector("_WaveOffset");
        var body = gameObject.GetComponent<Rigidbody>();
        return !gameObject.activeSelf ? "hidden"
            : gameObject.GetComponent<Text>() is { } text ? text.text
            : color is { } c ? Join(c.r, c.g, c.b)
            : offset is { } o ? Join(o.x, o.y, o.z, o.w)
            : body ? (body.isKinematic ? "frozen" : "free")
            : "";
    }

    private static string Join(params float[] values) => string.Join(" ", values.Select(value => value.ToString("0.###", CultureInfo.InvariantCulture)));
}
