// Engine stand-in (not the real engine): time, input, logging, application and screen values,
// and the rendering components, which hold their values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Space,
        UpArrow,
        DownArrow,
        LeftArrow,
        Escape,
    }

    // Keys and axes come from the host handles on Engine.
    public static class Input
    {
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(Key(key.ToString()));
        public static bool GetKeyDown(string name) => Engine.keysDown.Contains(Key(name));

        // A KeyCode name or a key name ("space", "up", "j") gives the same key.
        internal static string Key(string name)
        {
            var key = name.ToLowerInvariant();
            return key is "up" or "down" or "left" or "right" ? key + "arrow" : key;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    // Quit tells the host, which stops.
    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();

        internal static void Clear() => quitting = null;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public class Sprite : Object
    {
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new(1, 1, 1, 1);
        public bool flipX;
        public Sprite sprite;
        public Material material = new();
    }

    // Keeps the parameters and triggers it is given.
    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, int> integers = new();
        internal readonly List<string> triggers = new();

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out var v) ? v : 0;
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class Canvas : Behaviour
    {
    }
}
