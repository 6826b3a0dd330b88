// Stand-in for Unity's physics, kept plain: bodies move by their velocity with gravity, drag and
// constraints; overlapping boxes exchange trigger messages; rays find the nearest box they enter.
// There are no solid collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum ForceMode
    {
        Force
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public Vector3 position => transform.position;
        public Quaternion rotation => transform.rotation;

        /// <summary>
        /// This moves the transform at once, while Unity's MovePosition applies the move during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 p)
        {
            transform.position = p;
        }

        public void MoveRotation(Quaternion q)
        {
            transform.rotation = q;
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force * (Time.fixedDeltaTime / mass);
        }

        internal void Step(float dt)
        {
            Vector3 v = velocity;
            if (useGravity)
            {
                v += new Vector3(0, -9.81f, 0) * dt;
            }
            v = v * (1f - drag * dt);
            v.x = (constraints & RigidbodyConstraints.FreezePositionX) != 0 ? 0 : v.x;
            v.y = (constraints & RigidbodyConstraints.FreezePositionY) != 0 ? 0 : v.y;
            v.z = (constraints & RigidbodyConstraints.FreezePositionZ) != 0 ? 0 : v.z;
            velocity = v;
            transform.position += v * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        /// <summary>
        /// The world box around the collider's eight corners.
        /// </summary>
        internal (Vector3 min, Vector3 max) Bounds()
        {
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
                Vector3 p = transform.TransformPoint(center + Vector3.Scale(size, corner));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return (min, max);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<BoxCollider> Colliders() => Engine.Active<BoxCollider>().Where(c => c.enabled).ToList();

        internal static void Step()
        {
            foreach (Rigidbody rb in Engine.Active<Rigidbody>())
            {
                if (!rb.isKinematic)
                {
                    rb.Step(Time.fixedDeltaTime);
                }
            }

            List<BoxCollider> colliders = Colliders();
            var boxes = colliders.Select(c => c.Bounds()).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Unity sends trigger messages only when one collider is a trigger and a
                    // Rigidbody is involved; here any two enabled boxes on different objects that
                    // overlap send them.
                    if (colliders[i].gameObject != colliders[j].gameObject && Overlap(boxes[i], boxes[j]))
                    {
                        (Collider, Collider) pair = contacts.Contains((colliders[j], colliders[i])) ? (colliders[j], colliders[i]) : (colliders[i], colliders[j]);
                        touching.Add(pair);
                        if (!contacts.Contains(pair))
                        {
                            Message(pair, "OnTriggerEnter");
                        }
                        Message(pair, "OnTriggerStay");
                    }
                }
            }
            foreach ((Collider, Collider) pair in contacts.Where(p => !touching.Contains(p)).ToList())
            {
                Message(pair, "OnTriggerExit");
            }
            contacts.Clear();
            contacts.UnionWith(touching);
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        static void Message((Collider a, Collider b) pair, string method)
        {
            foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(m, method, pair.b);
            }
            foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(m, method, pair.a);
            }
        }

        /// <summary>
        /// The nearest box that the ray enters from outside, with the point and the face normal.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.PositiveInfinity;
            // Each collider is tested as the world-aligned box around its corners, so a rotated
            // collider is hit over a larger region than in Unity, which tests the turned box
            // itself; the overlap test in Step works the same way.
            foreach (BoxCollider c in Colliders())
            {
                (Vector3 min, Vector3 max) = c.Bounds();
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                var normal = Vector3.zero;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Get(origin, axis), d = Get(direction, axis), lo = Get(min, axis), hi = Get(max, axis);
                    if (d == 0)
                    {
                        if (o < lo || o > hi)
                        {
                            exit = float.NegativeInfinity;
                        }
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (Math.Min(t1, t2) > enter)
                    {
                        enter = Math.Min(t1, t2);
                        normal = Set(Vector3.zero, axis, d > 0 ? -1 : 1);
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter < best)
                {
                    best = enter;
                    hit.point = origin + direction * enter;
                    hit.normal = normal;
                }
            }
            return best < float.PositiveInfinity;
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        static Vector3 Set(Vector3 v, int axis, float value)
        {
            return new Vector3(axis == 0 ? value : v.x, axis == 1 ? value : v.y, axis == 2 ? value : v.z);
        }
    }
}
