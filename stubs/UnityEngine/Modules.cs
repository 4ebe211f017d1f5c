// A plain stand-in for Unity's UI, scene manager and editor: only the members the game's scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        //What the scene files would build, by scene name
        public static Dictionary<string, Action> scenes = new();
        internal static string pending;
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// An unknown name throws at frame end here; Unity only logs an error.
        /// </summary>
        public static void LoadScene(string name) => pending = name;

        internal static void Swap()
        {
            active.name = pending;
            pending = null;
            scenes[active.name]();
        }
    }
}

namespace UnityEditor
{
    public static class EditorApplication
    {
        public static bool isPlaying = true;
    }
}
