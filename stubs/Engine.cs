// Engine stand-in (not the real engine): the frame loop, scene loading and message dispatch that
// the game's scripts rely on, and the host handles on Engine that a host program or test drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string name;
            internal float at, rate;
        }

        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(GameObject target, float at)> destroys = new();
        internal static readonly List<Invocation> invokes = new();
        internal static readonly Dictionary<string, float> axes = new();
        internal static HashSet<string> keysDown = new(), keysNext = new();
        internal static string pendingScene;
        internal static Scene scene;
        internal static int frame;
        internal static float time, unscaledTime;
        static readonly Dictionary<string, Action> builders = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static float fixedLeft;

        // ---------------- Host handles ---------------- //

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        // Runs frames at 60 per second, at least one.
        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0; i--)
            {
                // Every frame lasts exactly 1/60 s of unscaled time, unlike the real engine, where
                // deltaTime follows the measured time of each frame.
                Frame(1f / 60);
            }
        }

        // The key reads as pressed down during the next frame.
        public static void Press(string key) => keysNext.Add(Input.Key(key));

        public static void SetAxis(string name, float value) => axes[name] = value;

        // The integers an Animator has been given, for a host to print.
        public static IReadOnlyDictionary<string, int> Integers(Animator animator) => animator.integers;

        public static void Reset()
        {
            foreach (var go in objects)
            {
                MarkDestroyed(go);
            }
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            axes.Clear();
            keysDown.Clear();
            keysNext.Clear();
            builders.Clear();
            pendingScene = null;
            scene = default;
            time = unscaledTime = fixedLeft = 0;
            Time.timeScale = 1;
            SceneManager.Clear();
            Application.Clear();
            Physics2D.Clear();
            DG.Tweening.DOTween.Clear();
        }

        // ---------------- The frame ---------------- //

        static void Frame(float dt)
        {
            frame++;
            if (pendingScene != null)
            {
                LoadScene();
            }
            (keysDown, keysNext) = (keysNext, keysDown);
            keysNext.Clear();
            unscaledTime += dt;
            var scaled = dt * Time.timeScale;
            for (fixedLeft += scaled; fixedLeft >= 0.02f - 1e-5f; fixedLeft -= 0.02f)
            {
                Time.deltaTime = 0.02f;
                Each("FixedUpdate");
                Physics2D.Step(0.02f);
            }
            Time.deltaTime = scaled;
            time += scaled;
            Each("Update");
            foreach (var script in Scripts())
            {
                foreach (var c in script.coroutines.ToArray())
                {
                    if (c.frame != frame)
                    {
                        Step(script, c);
                    }
                }
            }
            foreach (var i in invokes.ToArray())
            {
                if (i.owner == null)
                {
                    invokes.Remove(i);
                }
                else if (time >= i.at && invokes.Contains(i) && i.owner.gameObject.activeInHierarchy)
                {
                    i.at += i.rate;
                    Send(i.owner, i.name);
                }
            }
            DG.Tweening.DOTween.Step(scaled);
            foreach (var d in destroys.ToArray())
            {
                if (d.at <= time)
                {
                    destroys.Remove(d);
                    Kill(d.target);
                }
            }
            Starts();
        }

        static void Each(string message)
        {
            Starts();
            foreach (var script in Scripts())
            {
                if (script.started)
                {
                    Send(script, message);
                }
            }
        }

        // Start runs once before a script's first FixedUpdate or Update, and by the end of the frame
        // it was made in, so that input between frames finds it started.
        static void Starts()
        {
            foreach (var script in Scripts())
            {
                if (!script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
        }

        // Enabled scripts on active objects, checked as they are reached.
        static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (var go in objects.ToArray())
            {
                foreach (var c in go.components.ToArray())
                {
                    if (c is MonoBehaviour script && script.enabled && !go.destroyed && go.activeInHierarchy)
                    {
                        yield return script;
                    }
                }
            }
        }

        internal static void Step(MonoBehaviour script, Coroutine c)
        {
            if (c.done || c.wait != null && c.wait.keepWaiting)
            {
                return;
            }
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (c.done)
            {
                return;
            }
            if (more)
            {
                c.wait = c.routine.Current as YieldInstruction;
            }
            else
            {
                c.done = true;
                script.coroutines.Remove(c);
            }
        }

        // ---------------- Objects ---------------- //

        internal static void Awaken(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            if (script.enabled && script.gameObject.activeInHierarchy)
            {
                Send(script, "OnEnable");
            }
        }

        // A built clone joins the scene, then its scripts wake.
        internal static void Enter(GameObject root)
        {
            var all = Hierarchy(root).ToList();
            foreach (var go in all)
            {
                go.inScene = true;
                objects.Add(go);
            }
            foreach (var go in all.Where(g => g.activeInHierarchy))
            {
                foreach (var script in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    Awaken(script);
                }
            }
        }

        // Called for an object whose active state in the hierarchy has just changed.
        internal static void Activate(GameObject go, bool on)
        {
            foreach (var script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (on)
                {
                    Awaken(script);
                }
                else
                {
                    if (script.enabled)
                    {
                        Send(script, "OnDisable");
                    }
                    script.coroutines.ForEach(c => c.done = true);
                    script.coroutines.Clear();
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, on);
                }
            }
        }

        internal static void Kill(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                Activate(go, false);
            }
            foreach (var g in Hierarchy(go).ToList())
            {
                foreach (var script in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (script.awoken)
                    {
                        Send(script, "OnDestroy");
                    }
                }
                MarkDestroyed(g);
                objects.Remove(g);
            }
            go.transform.parentTransform?.children.Remove(go.transform);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
        }

        static IEnumerable<GameObject> Hierarchy(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Hierarchy(c.gameObject)));

        // ---------------- Scenes ---------------- //

        static void LoadScene()
        {
            var name = pendingScene;
            pendingScene = null;
            if (!builders.TryGetValue(name, out var build))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded: it has no builder.");
                return;
            }
            foreach (var go in objects.ToArray())
            {
                if (go.transform.parent is null && !go.kept)
                {
                    Kill(go);
                }
            }
            scene = new Scene(name, frame);
            build();
            SceneManager.Loaded(scene);
        }

        // ---------------- Messages ---------------- //

        // The most derived method of that name, private ones too.
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        // An exception thrown by the script is logged and the frame goes on.
        internal static void Send(Component target, string name, object arg = null)
        {
            var m = Method(target.GetType(), name);
            try
            {
                m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
