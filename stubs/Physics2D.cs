// Stand-in for UnityEngine's 2D physics: circle colliders, trigger messages, Linecast, layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity 2D physics with circle colliders only: Linecast finds the nearest crossed
    /// circle, Step sends trigger enter and exit messages, and LayerMask invents layer numbers.
    /// </summary>
    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        readonly Collider2D hitCollider;

        internal RaycastHit2D(Collider2D collider)
        {
            hitCollider = collider;
        }

        public Collider2D collider
        {
            get { return hitCollider; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.hitCollider != null;
        }
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

        /// <summary>
        /// An unknown name gets a new layer here, 8 for the first, then 9 and so on, while Unity
        /// returns -1; only Default is known at start.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.TryGetValue(layerName, out int layer))
            {
                layer = 8 + layers.Count - 1;
                layers[layerName] = layer;
            }
            return layer;
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static List<(CircleCollider2D, CircleCollider2D)> contacts = new List<(CircleCollider2D, CircleCollider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
            {
                ignored.Add(pair);
            }
            else
            {
                ignored.Remove(pair);
            }
        }

        /// <summary>
        /// Only enabled circle colliders on active objects can be hit here; Unity tests every 2D
        /// collider shape.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            CircleCollider2D best = null;
            float bestT = float.MaxValue;
            foreach (CircleCollider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float t = Crossing(start, end, c.transform.position, c.radius);
                if (t >= 0 && t < bestT)
                {
                    best = c;
                    bestT = t;
                }
            }
            return new RaycastHit2D(best);
        }

        // Where along the segment (0 to 1) it first meets the circle, or -1 when it does not.
        static float Crossing(Vector2 start, Vector2 end, Vector2 center, float radius)
        {
            float dx = end.x - start.x, dy = end.y - start.y;
            float fx = start.x - center.x, fy = start.y - center.y;
            float c = fx * fx + fy * fy - radius * radius;
            if (c <= 0)
            {
                return 0;
            }
            float a = dx * dx + dy * dy;
            float b = 2 * (fx * dx + fy * dy);
            float disc = b * b - 4 * a * c;
            if (a == 0 || disc < 0)
            {
                return -1;
            }
            float t = (-b - (float)Math.Sqrt(disc)) / (2 * a);
            return t >= 0 && t <= 1 ? t : -1;
        }

        static List<CircleCollider2D> Colliders()
        {
            var list = new List<CircleCollider2D>();
            foreach (GameObject go in StandIn.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is CircleCollider2D circle && circle.enabled)
                        {
                            list.Add(circle);
                        }
                    }
                }
            }
            return list;
        }

        // One physics step: OnTriggerExit2D for pairs that no longer overlap, then
        // OnTriggerEnter2D for pairs that newly do.
        internal static void Step()
        {
            List<CircleCollider2D> live = Colliders();
            var now = new List<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    CircleCollider2D a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || ignored.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer))))
                    {
                        continue;
                    }
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    float dx = pa.x - pb.x, dy = pa.y - pb.y;
                    float r = a.radius + b.radius;
                    // Any two overlapping circles trigger here, unlike Unity, which needs one
                    // collider to be a trigger and one of them to have a Rigidbody2D.
                    if (dx * dx + dy * dy <= r * r)
                    {
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                    }
                }
            }
            List<(CircleCollider2D, CircleCollider2D)> before = contacts;
            contacts = now;
            foreach ((CircleCollider2D a, CircleCollider2D b) in before.Except(now).ToList())
            {
                if (!a.gameObject.destroyed)
                {
                    Send(a.gameObject, "OnTriggerExit2D", b);
                }
                if (!b.gameObject.destroyed)
                {
                    Send(b.gameObject, "OnTriggerExit2D", a);
                }
            }
            foreach ((CircleCollider2D a, CircleCollider2D b) in now.Except(before).ToList())
            {
                Send(a.gameObject, "OnTriggerEnter2D", b);
                Send(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        static void Send(GameObject go, string message, Collider2D other)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour b)
                {
                    StandIn.Call(b, message, other);
                }
            }
        }

        internal static void Clear()
        {
            contacts.Clear();
            ignored.Clear();
        }
    }
}
