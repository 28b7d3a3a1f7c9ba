// Stand-in for the engine (UnityEngine), which cannot run here: its frame loop, input, time,
// physics queries and the small services src/ calls. The host (example/) sets each frame's time
// and held inputs and prints what a player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Every object of the loaded scenes, in the order they were made.
        public static readonly List<GameObject> objects = new List<GameObject>();

        static bool loading;

        // One frame: Start for new behaviours, then Update, coroutines and LateUpdate for every
        // behaviour whose object is active, then a scene load asked for during the frame.
        public static void Step(float deltaTime, IDictionary<string, float> held)
        {
            Time.deltaTime = deltaTime;
            Input.Hold(held);
            foreach (MonoBehaviour b in Live())
            {
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Live())
                if (b.started && Alive(b))
                    Call(b, "Update");
            foreach (MonoBehaviour b in Live())
                foreach (IEnumerator routine in b.coroutines.ToArray())
                    if (Alive(b) && !routine.MoveNext())
                        b.coroutines.Remove(routine);
            foreach (MonoBehaviour b in Live())
                if (b.started && Alive(b))
                    Call(b, "LateUpdate");
            LoadPendingScene();
        }

        // Everything but DontDestroyOnLoad objects goes, the host builds the scene, then it wakes.
        public static void LoadPendingScene()
        {
            string scene = SceneManager.pending;
            if (scene == null)
                return;
            SceneManager.pending = null;
            foreach (GameObject go in objects.ToArray())
                if (!objects.Any(root => root.kept && go.IsUnder(root)))
                    go.Destroy();
            Console.WriteLine("Loaded scene " + scene);
            loading = true;
            SceneManager.scenes[scene]();
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    Wake(go);
        }

        // Awake for behaviours on an active object that have not woken, and on its children.
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Alive(MonoBehaviour b)
        {
            return b.gameObject.activeInHierarchy && !b.gameObject.destroyed;
        }

        internal static object Call(object target, string methodName)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, Flags, Type.EmptyTypes);
            return method == null ? null : Invoke(target, method, null);
        }

        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { Escape }

    // A button or key is "down" on the first frame it is held and "up" on the first frame after.
    public static class Input
    {
        static Dictionary<string, float> now = new Dictionary<string, float>();
        static Dictionary<string, float> before = new Dictionary<string, float>();

        internal static void Hold(IDictionary<string, float> held)
        {
            before = now;
            now = new Dictionary<string, float>(held);
        }

        public static float GetAxis(string axisName) => now.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetButton(string buttonName) => now.ContainsKey(buttonName);
        public static bool GetButtonDown(string buttonName) => now.ContainsKey(buttonName) && !before.ContainsKey(buttonName);
        public static bool GetButtonUp(string buttonName) => before.ContainsKey(buttonName) && !now.ContainsKey(buttonName);
        public static bool GetKeyUp(KeyCode key) => GetButtonUp(key.ToString());
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            Console.WriteLine("[quit] the game quits");
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default" };

        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName))
                layers.Add(layerName);
            return layers.IndexOf(layerName);
        }
    }

    public static class Physics
    {
        // The colliders of active objects on a layer in the mask whose sphere meets the query's.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> hits = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
                    continue;
                Collider collider = go.GetComponent<Collider>();
                if (collider != null && (go.transform.position - position).magnitude < radius + collider.radius)
                    hits.Add(collider);
            }
            return hits.ToArray();
        }
    }
}
