using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as example/ does: its scenes, the stand-in's frames and held inputs.
/// </summary>
static class Play
{
    public static void Load(string scene)
    {
        // As a new run of the game has them: a test that ends mid-fade leaves its direction behind.
        foreach (FieldInfo field in typeof(GlobalScript).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            if (field.FieldType.IsValueType)
                field.SetValue(null, Activator.CreateInstance(field.FieldType));
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.LoadPendingScene();
    }

    // A fresh level, run until loading is over and the fade-in is done.
    public static void LoadLevel()
    {
        Load(Scenes.Level);
        Assert.True(RunUntil(() => GlobalScript.controlEnabled && Fade == 0, 600));
    }

    public static void Run(int frames, string held = "")
    {
        Dictionary<string, float> inputs = Program.Held(held);
        for (int i = 0; i < frames; i++)
            Engine.Step(Program.FrameTime, inputs);
    }

    public static bool RunUntil(Func<bool> done, int maxFrames, string held = "")
    {
        for (int i = 0; i < maxFrames && !done(); i++)
            Run(1, held);
        return done();
    }

    // An object of the loaded scenes by name, shown or hidden.
    public static GameObject Obj(string name) => Engine.objects.Find(go => go.name == name);

    public static Transform Player => Obj("PlutoPivot").transform;

    public static float Fade => Obj("FadePanel").GetComponent<CanvasGroup>().alpha;

    public static IEnumerable<Transform> Asteroids =>
        Engine.objects.Where(go => go.tag == "Asteroid" && go.activeInHierarchy).Select(go => go.transform);

    // Sets the player on the planet's orbit just ahead of it, facing it, and flies in until it docks.
    public static void Approach(string planet)
    {
        Transform target = Obj(planet).transform;
        Player.position = target.position + Vector3.Cross(Vector3.up, target.position).normalized * (target.localScale.x + 3);
        Player.LookAt(target);
        Assert.True(RunUntil(() => GlobalScript.orbiting, 60, "Vertical=1"));
        Run(1);
    }

    // Presses down through the open conversation until its panel closes; returns the lines shown.
    public static List<string> Read()
    {
        List<string> lines = new List<string>();
        Text text = Obj("ConversationText").GetComponent<Text>();
        while (Obj("ConversationPanel").activeSelf && lines.Count < 20)
        {
            lines.Add(text.text);
            Run(1, "Vertical=-1");
            Run(1);
        }
        return lines;
    }

    // Docks, reads to the end, leaves orbit if still in it and waits out the re-docking delay.
    public static List<string> Talk(string planet)
    {
        Approach(planet);
        List<string> lines = Read();
        if (GlobalScript.orbiting)
            Run(1, "Detatch");
        Run(125);
        return lines;
    }

    // Puts the player beside an asteroid of the outermost ring, outward of it, for one frame; its
    // push then carries the player into empty space.
    public static void HitAsteroid()
    {
        Transform asteroid = Asteroids.Last();
        Player.position = asteroid.position + asteroid.position.normalized * 0.8f;
        Run(1);
    }
}
