// Stand-in for the engine's scene loading (UnityEngine.SceneManagement), which cannot run here.
// The host registers a builder for each scene name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static string pending;

        // The scene loads at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}
