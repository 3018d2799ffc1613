// Engine stand-in (not the real engine): objects, components, the transform hierarchy, scripts
// with their coroutines and invokes, and cloning by Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object reads as null and as false.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (a is null || b is null)
            {
                return (a is null || a.destroyed) && (b is null || b.destroyed);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => id;

        public static void Destroy(Object obj, float t = 0)
        {
            // Only a GameObject is destroyed here, and a Component passed in is ignored, whereas
            // Unity removes that component from its object.
            if (obj is GameObject target && target)
            {
                Engine.destroys.Add((target, t > 0 ? Engine.time + t : float.MinValue));
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        public static GameObject Instantiate(GameObject original) => Clone(original, null, null, Quaternion.identity);
        public static GameObject Instantiate(GameObject original, Transform parent) => Clone(original, parent, null, Quaternion.identity);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Clone(original, null, position, rotation);

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            foreach (var (from, to) in map)
            {
                if (from is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)to, map);
                }
            }
            Engine.Enter(copy);
            return copy;
        }

        static GameObject Copy(GameObject from, Dictionary<Object, Object> map)
        {
            var go = new GameObject(from.name, false) { tag = from.tag, layer = from.layer, activeSelf = from.activeSelf };
            map[from] = go;
            map[from.transform] = go.transform;
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localRotation = from.transform.localRotation;
            go.transform.localScale = from.transform.localScale;
            foreach (var c in from.components.Where(c => !(c is Transform)))
            {
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (var child in from.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        // Public and [SerializeField] fields of serializable types are copied; references into the
        // cloned hierarchy point at the clones.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields whose type is a plain [Serializable] class are not copied here and
                    // keep the values the new instance was built with, whereas Unity copies them;
                    // public fields marked [NonSerialized] or readonly are copied here, whereas
                    // Unity skips them.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static bool Serializable(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsArray && Serializable(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o when map.TryGetValue(o, out var clone):
                    return clone;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        copy.SetValue(Remap(array.GetValue(i), map), i);
                    }
                    return copy;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                    {
                        newList.Add(Remap(item, map));
                    }
                    return newList;
                default:
                    return value;
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new();
        internal bool activeSelf = true, inScene, kept;

        public GameObject(string name) : this(name, true)
        {
        }

        // Objects made with inScene false (prefab assets, clones being built) run no scripts.
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            if (inScene)
            {
                this.inScene = true;
                Engine.objects.Add(this);
            }
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T);

        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var c = Attach((Component)Activator.CreateInstance(type));
            if (inScene && activeInHierarchy && c is MonoBehaviour script)
            {
                Engine.Awaken(script);
            }
            return c;
        }

        internal Component Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            var was = activeInHierarchy;
            activeSelf = value;
            if (inScene && was != activeInHierarchy)
            {
                Engine.Activate(this, value);
            }
        }

        /// <summary>
        /// A path with '/' is compared here as a plain name, whereas Unity walks such a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// An undefined tag gives an empty array in this stub, whereas Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public override string name
        {
            get => owner.name;
            set => owner.name = value;
        }

        public T GetComponent<T>() => owner.GetComponent<T>();

        // Calls the method on every script of this object and of its ancestors.
        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            // The options argument is ignored here, whereas Unity logs an error under
            // RequireReceiver when no method receives the message.
            for (var t = transform; t != null; t = t.parent)
            {
                foreach (var script in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    Engine.Send(script, methodName);
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new();

        public Coroutine StartCoroutine(string methodName) => Begin((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        // Stops only the coroutines that were started by this name.
        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.Where(c => c.name == methodName).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        Coroutine Begin(IEnumerator routine, string name)
        {
            var c = new Coroutine { routine = routine, name = name, frame = Engine.frame };
            coroutines.Add(c);
            Engine.Step(this, c);
            return c;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Engine.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new(1, 1, 1);

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        internal void SetParent(Transform value, bool keepWorld)
        {
            var (p, r) = (position, rotation);
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            if (keepWorld)
            {
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent is null ? value : Vector3.Scale(Inverse(parent.lossyScale), Quaternion.Inverse(parent.rotation) * (value - parent.position));
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 right => rotation * Vector3.right;

        internal Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        static Vector3 Inverse(Vector3 s) => new(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);

        /// <summary>
        /// Only direct children are matched by name here, whereas Unity also accepts a path with
        /// '/'.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class YieldInstruction
    {
        internal virtual bool keepWaiting => false;
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal string name;
        internal int frame;
        internal YieldInstruction wait;
        internal bool done;
    }

    // Measured in scaled time from when it is made, which is when it is yielded.
    public sealed class WaitForSeconds : YieldInstruction
    {
        readonly float end;

        public WaitForSeconds(float seconds)
        {
            end = Engine.time + seconds;
        }

        internal override bool keepWaiting => Engine.time < end;
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
