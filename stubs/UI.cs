// Engine stand-in (not the real engine): events, scene management, and the UI and TextMeshPro
// components as plain values; a value that changes fires onValueChanged.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // A listener that throws is logged and the others still run.
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke() => listeners.ToArray().Each(call => call());
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0) => listeners.ToArray().Each(call => call(arg0));

        // Sets the control's value and fires when it changed.
        internal void Change(ref T0 field, T0 value)
        {
            if (!EqualityComparer<T0>.Default.Equals(field, value))
            {
                field = value;
                Invoke(value);
            }
        }
    }

    static class Listeners
    {
        internal static void Each<T>(this T[] calls, Action<T> invoke)
        {
            foreach (var call in calls)
            {
                try
                {
                    invoke(call);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    // A loaded scene, or an invalid one (handle 0).
    public readonly struct Scene
    {
        readonly int handle;

        internal Scene(string name, int handle)
        {
            this.name = name;
            this.handle = handle;
        }

        public string name { get; }

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => handle;
    }

    // A load takes effect at the start of the next frame.
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static Scene GetSceneByName(string name) => Engine.scene.name == name ? Engine.scene : default;

        public static Scene GetActiveScene() => Engine.scene;

        internal static void Loaded(Scene scene) =>
            (sceneLoaded?.GetInvocationList() ?? Array.Empty<Delegate>()).Each(d => ((UnityAction<Scene, LoadSceneMode>)d)(scene, LoadSceneMode.Single));

        internal static void Clear() => sceneLoaded = null;
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new();
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new(1, 1, 1, 1);
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new();

        public float value
        {
            get => current;
            // Unlike Unity's Slider, the value is not clamped to a minimum and maximum, so any
            // float is kept.
            set => onValueChanged.Change(ref current, value);
        }
    }

    public class Toggle : Behaviour
    {
        bool current;
        public UnityEvent<bool> onValueChanged = new();

        public bool isOn
        {
            get => current;
            set => onValueChanged.Change(ref current, value);
        }
    }

    /// <summary>
    /// Empty here, unlike Unity's Dropdown, which has options, a value and onValueChanged.
    /// </summary>
    public class Dropdown : Behaviour
    {
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = new(1, 1, 1, 1);
    }

    public class TMP_Dropdown : Behaviour
    {
        int current;
        public UnityEvent<int> onValueChanged = new();

        public int value
        {
            get => current;
            // Unlike TextMeshPro's TMP_Dropdown, there are no options and the value is not clamped
            // to their range.
            set => onValueChanged.Change(ref current, value);
        }
    }
}
