using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads a scene (the level unless one is named), runs one frame of 1/60 s per
/// input line and prints what a player would see and hear. A line names what is held, comma-separated:
/// an axis as Name=value, a button or key by name; a leading N* holds the line for N frames.
/// </summary>
public static class Program
{
    public const float FrameTime = 1f / 60f;

    static readonly Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
    static readonly Dictionary<Text, string> said = new Dictionary<Text, string>();
    static int frames;
    static bool quit;

    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Application.quitting += () => quit = true;
        SceneManager.LoadScene(args.Length > 0 ? args[0] : Scenes.Level);
        Engine.LoadPendingScene();
        Report();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            int times = 1;
            int star = line.IndexOf('*');
            if (star > 0 && int.TryParse(line.Substring(0, star), out times))
                line = line.Substring(star + 1);
            Dictionary<string, float> held = Held(line);
            for (int i = 0; i < times && !quit; i++)
            {
                Engine.Step(FrameTime, held);
                frames++;
                Report();
            }
        }
    }

    public static Dictionary<string, float> Held(string line)
    {
        Dictionary<string, float> held = new Dictionary<string, float>();
        foreach (string item in line.Split(',').Select(part => part.Trim()).Where(part => part != ""))
        {
            string[] pair = item.Split('=');
            float value = pair.Length > 1 ? float.Parse(pair[1], CultureInfo.InvariantCulture) : 1f;
            if (value != 0)
                held[pair[0].Trim()] = value;
        }
        return held;
    }

    // Prints the objects shown or hidden, each text as it is shown, and a status line every second.
    static void Report()
    {
        foreach (GameObject go in Engine.objects)
        {
            bool isMark = go.transform.parent?.gameObject.GetComponent<Text>() != null;
            if (!isMark && shown.TryGetValue(go, out bool wasShown) && wasShown != go.activeSelf)
                Console.WriteLine((go.activeSelf ? "shown: " : "hidden: ") + go.name);
            shown[go] = go.activeSelf;

            Text text = go.GetComponent<Text>();
            if (text == null)
                continue;
            if (!go.activeInHierarchy)
            {
                said.Remove(text);
                continue;
            }
            string marks = string.Concat(new[] { "Up", "Down", "End" }
                .Where(mark => go.transform.FindChild(mark)?.gameObject.activeSelf == true)
                .Select(mark => " [" + mark + "]"));
            string line = text.text + marks;
            if (text.text != "" && (!said.TryGetValue(text, out string before) || before != line))
                Console.WriteLine(go.name + ": " + line);
            said[text] = line;
        }

        if (frames % 60 != 0)
            return;
        GameObject player = GameObject.Find("PlutoPivot");
        if (player == null)
            return;
        Transform target = player.GetComponent<OrbitBody>().targetBody;
        Console.WriteLine(
            $"status: {frames / 60}s at {player.transform.position}, orbiting {(GlobalScript.orbiting ? target.name : "nothing")}, " +
            $"scale {player.transform.FindChild("Pluto").localScale}, fade {GameObject.Find("FadePanel").GetComponent<CanvasGroup>().alpha:F2}");
    }
}
