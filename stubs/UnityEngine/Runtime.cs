// Stand-in for the Unity engine, which no registry serves and these machines cannot run: time,
// input, logging, resources, scenes, UI and the attributes, as the game's scripts call them.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Every frame is 1/60 s of game time.</summary>
        public static float deltaTime => 1f / 60;

        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Engine.Axes.TryGetValue(axisName, out var value) ? value : 0f;
        public static bool GetButtonDown(string buttonName) => Engine.ButtonsDown.Contains(buttonName);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Engine.Assets[path];
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene replaces the current one between two frames.</summary>
        public static void LoadScene(string sceneName) => Engine.PendingScene = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Slider : Component
    {
        public float maxValue = 1f;
        public float value;
    }
}
