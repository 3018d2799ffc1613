// Engine stand-in (not the real engine): plain 2D physics. Bodies move by their velocity with
// gravity, box colliders start and end contacts, and bodies are pushed out of solid colliders that
// have no body. No friction, rotation or bounce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size() => Vector2.zero;

        // The body this collider moves with: its own or an ancestor's.
        internal Rigidbody2D Body()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var body = t.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }

        // World box, scaled by the object and its parents.
        internal (Vector2 min, Vector2 max) Bounds()
        {
            var scale = transform.lossyScale;
            var center = (Vector2)transform.position + offset * scale;
            var size = Size() * scale;
            var half = new Vector2(Math.Abs(size.x) / 2, Math.Abs(size.y) / 2);
            return (center - half, center + half);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1);

        internal override Vector2 Size() => size;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public static class Physics2D
    {
        const float Touch = 0.001f;
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new();
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Add(Pair(collider1, collider2));

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var (min, max) = c.Bounds();
                var dx = point.x - Math.Clamp(point.x, min.x, max.x);
                var dy = point.y - Math.Clamp(point.y, min.y, max.y);
                if (dx * dx + dy * dy <= radius * radius)
                {
                    return c;
                }
            }
            return null;
        }

        internal static void Clear()
        {
            ignored.Clear();
            contacts.Clear();
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

        static List<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();

        internal static void Step(float dt)
        {
            var colliders = Colliders();
            var bodies = colliders.ToDictionary(c => c, c => c.Body());
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * dt);
                var own = body.GetComponent<Collider2D>();
                if (own != null && own.enabled && !own.isTrigger)
                {
                    foreach (var wall in colliders.Where(c => !c.isTrigger && bodies[c] == null && !ignored.Contains(Pair(own, c))))
                    {
                        PushOut(body, own, wall);
                    }
                }
                body.velocity.y -= 9.81f * body.gravityScale * dt;
            }

            // Contacts need a body on at least one side, and not the same body on both.
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = Pair(colliders[i], colliders[j]);
                    if (!ReferenceEquals(bodies[a], bodies[b]) && !ignored.Contains((a, b)) && Touching(a, b))
                    {
                        now[(a, b)] = a.isTrigger || b.isTrigger;
                    }
                }
            }
            var old = contacts;
            contacts = now;
            foreach (var (pair, trigger) in old.Where(c => !now.ContainsKey(c.Key)))
            {
                Message(pair, trigger, "Exit2D");
            }
            foreach (var (pair, trigger) in now.Where(c => !old.ContainsKey(c.Key)))
            {
                Message(pair, trigger, "Enter2D");
            }
        }

        static bool Touching(Collider2D a, Collider2D b)
        {
            var (a0, a1) = a.Bounds();
            var (b0, b1) = b.Bounds();
            return a0.x <= b1.x + Touch && b0.x <= a1.x + Touch && a0.y <= b1.y + Touch && b0.y <= a1.y + Touch;
        }

        // Out along the axis of least overlap, losing the velocity along it.
        static void PushOut(Rigidbody2D body, Collider2D own, Collider2D wall)
        {
            var (a0, a1) = own.Bounds();
            var (b0, b1) = wall.Bounds();
            float left = a1.x - b0.x, right = b1.x - a0.x, down = a1.y - b0.y, up = b1.y - a0.y;
            if (left <= 0 || right <= 0 || down <= 0 || up <= 0)
            {
                return;
            }
            if (Math.Min(left, right) < Math.Min(down, up))
            {
                body.transform.position += new Vector3(left < right ? -left : right, 0, 0);
                body.velocity.x = 0;
            }
            else
            {
                body.transform.position += new Vector3(0, down < up ? -down : up, 0);
                body.velocity.y = 0;
            }
        }

        static void Message((Collider2D a, Collider2D b) pair, bool trigger, string phase)
        {
            Tell(pair.a, pair.b, trigger, phase);
            Tell(pair.b, pair.a, trigger, phase);
        }

        // Only enabled scripts on live, active objects hear of a contact.
        static void Tell(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            var go = self.gameObject;
            foreach (var script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (script.enabled && !go.destroyed && go.activeInHierarchy)
                {
                    Engine.Send(script, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : new Collision2D(other.gameObject));
                }
            }
        }
    }
}
