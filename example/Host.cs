// Stands in for the Unity player: builds the scenes, sends the scripts their messages, reads actions.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Water;

public static class Host
{
    public static void Main() => Run(Console.In, Console.Out);

    public static void Run(TextReader input, TextWriter output)
    {
        // Time and the quit flag are static and a previous run leaves them changed, so they are
        // reset here; LoadScene only requests intro, and the first Frame builds it.
        Time.time = 0;
        Application.hasQuit = false;
        SceneManager.LoadScene("intro");
        // The loop starts from an empty line, so the first pass sends nothing and just builds and
        // prints the intro scene; it stops at end of input or once a message calls
        // Application.Quit.
        for (var line = ""; line != null && !Application.hasQuit; line = input.ReadLine())
        {
            var words = line.Split(' ');
            // A missing or non-numeric second word leaves number at 0.
            int.TryParse(words.ElementAtOrDefault(1), out var number);
            Act(words[0], number);
            Frame(0);
            // Objects print in creation order, and a blank line closes each scene.
            GameObject.Scene.ForEach(gameObject => output.WriteLine(gameObject.name + ": " + Shows(gameObject)));
            output.WriteLine();
        }
    }

    private static void Act(string action, int number)
    {
        // wait, the empty first line and any unknown word map to an empty name that no built
        // object has, so no message is sent.
        var (target, method) = action switch
        {
            "laps" => ("Menu", "SetNumberOfLaps"),
            "time" or "play" => ("Menu", "LoadMainScreen"),
            "intro" => ("Menu", "LoadIntroScreen"),
            "exit" => ("Menu", "ExitGame"),
            "pause" => ("StartPoint", "PauseGame"),
            "resume" => ("StartPoint", "StartAgain"),
            "start" => ("StartPoint", "OnTriggerEnter"),
            "midpoint" => ("Midpoint", "OnTriggerEnter"),
            _ => ("", ""),
        };
        // Only laps and time pass their number. The trigger actions pass the car's Collider, or
        // null in the intro scene where there is no Car. A null value makes SendMessage look for a
        // parameterless method, so play reaches LoadMainScreen with no arguments, while time
        // passes its number.
        var value = action is "laps" or "time" ? number : method == "OnTriggerEnter" ? GameObject.Find("Car")?.GetComponent<Collider>() : (object)null;
        GameObject.Find(target)?.SendMessage(method, value);
        // wait N runs N*10 frames of 0.1 s; wait 2 is 20 frames and moves Time.time forward by
        // about 2.
        for (var frame = 0; action == "wait" && frame < number * 10; frame++)
        {
            Frame(0.1f);
        }
    }

    // Updates every object, then loads the scene asked for.
    private static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Every object gets Update before the switch below, so a load asked for by an action or by
        // an Update takes effect within this frame.
        GameObject.Scene.ForEach(gameObject => gameObject.SendMessage("Update"));
        if (SceneManager.sceneToLoad is { } scene)
        {
            SceneManager.sceneToLoad = null;
            GameObject.Scene.Clear();
            Build(scene);
            // Awake reaches the whole new scene before any Start, so a Start can rely on every
            // object's Awake having run.
            GameObject.Scene.ForEach(gameObject => gameObject.SendMessage("Awake"));
            GameObject.Scene.ForEach(gameObject => gameObject.SendMessage("Start"));
            // The new scene gets its first Update right away with the same deltaTime, which
            // advances Time.time once more; the host's own 0-second frames add nothing here.
            Frame(deltaTime);
        }
    }

    private static void Build(string scene)
    {
        // Menu is created first in both scenes, so it always prints first.
        new GameObject("Menu").AddComponent<StartExitGame>();
        if (scene == "intro")
        {
            foreach (var laps in new[] { "1", "3", "5" })
            {
                new GameObject(laps) { tag = "LapsButton" }.AddComponent<Button>();
            }
            return;
        }
        // Creation order is print order, and the tests match text running from LapsTextbox through
        // Car.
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
        // The chained assignment stores a new Material on the Renderer and keeps it in material so
        // its properties can be set.
        var material = water.AddComponent<Renderer>().sharedMaterial = new Material();
        material.SetVector("WaveSpeed", new Vector4(19, 9, -16, -7));
        material.SetFloat("_WaveScale", 0.1f);
    }

    /// <summary>
    /// The first matching case wins: an inactive object shows hidden whatever it holds, and an
    /// object with none of these components, such as an active GameObjectFinishPanel, shows an
    /// empty string.
    /// </summary>
    private static string Shows(GameObject gameObject) =>
        !gameObject.activeSelf ? "hidden"
        : gameObject.GetComponent<Text>() is { } text ? text.text
        : gameObject.GetComponent<Button>() is { colors.normalColor: var c } ? Join(c.r, c.g, c.b)
        : gameObject.GetComponent<Renderer>()?.sharedMaterial.GetVector("_WaveOffset") is { } o ? Join(o.x, o.y, o.z, o.w)
        : gameObject.GetComponent<Rigidbody>() is { } body ? (body.isKinematic ? "frozen" : "free")
        : "";

    /// <summary>
    /// Values are rounded to at most three decimals, with trailing zeros dropped and a dot as
    /// separator: 0.5f gives 0.5, and 1 gives 1.
    /// </summary>
    private static string Join(params float[] values) => string.Join(" ", values.Select(value => value.ToString("0.###", CultureInfo.InvariantCulture)));
}
