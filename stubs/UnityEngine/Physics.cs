// Stand-in for Unity's physics engine, kept plain: bodies integrate their velocity, colliders are
// axis-aligned world boxes, overlaps send collision and trigger messages, rays hit the nearest box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        Vector3 acceleration, velocityChange;

        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        public bool freezeRotation;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) acceleration += force / mass;
            else if (mode == ForceMode.Acceleration) acceleration += force;
            else if (mode == ForceMode.Impulse) velocityChange += force / mass;
            else velocityChange += force;
        }

        /// <summary>
        /// The position is ignored, so no torque results, while Unity also spins the body when the
        /// force is applied off its centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);

        internal void Integrate(float dt)
        {
            velocity += velocityChange + acceleration * dt + (useGravity ? new Vector3(0, -9.81f * dt, 0) : Vector3.zero);
            acceleration = velocityChange = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual Vector3 Min => transform.position;
        internal virtual Vector3 Max => transform.position;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.rigidbody) return t.rigidbody;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The box never turns or scales with the transform here, while Unity's BoxCollider follows
        /// the object's rotation and scale.
        /// </summary>
        internal override Vector3 Min => transform.position + center - size / 2;
        internal override Vector3 Max => transform.position + center + size / 2;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new();

        static List<Collider> Colliders => Engine.Scene.SelectMany(o => o.components.OfType<Collider>()).ToList();

        /// <summary>The nearest box along the ray within distance, passing over one that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = default;
            var d = direction.normalized;
            float best = distance;
            foreach (var c in Colliders)
            {
                Vector3 min = c.Min, max = c.Max;
                float near = 0, far = float.PositiveInfinity;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float o = Axis(origin, i), v = Axis(d, i), lo = Axis(min, i), hi = Axis(max, i);
                    inside &= o > lo && o < hi;
                    if (Math.Abs(v) < 1e-9f) { if (o < lo || o > hi) far = -1; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || near > far || near > best) continue;
                best = near;
                hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        internal static void Step()
        {
            foreach (var body in Engine.Scene.SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
                body.Integrate(Time.deltaTime);
            var now = new HashSet<(Collider, Collider)>();
            var all = Colliders;
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ReferenceEquals(ra, rb) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    bool enter = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        Trigger(a, b, enter ? "OnTriggerEnter" : "OnTriggerStay");
                        continue;
                    }
                    // When both colliders have bodies, neither is moved here, while Unity also
                    // pushes two dynamic bodies apart.
                    if (ra == null) PushOut(rb, b, a);
                    else if (rb == null) PushOut(ra, a, b);
                    var contact = new[] { new ContactPoint { point = (Max(a.Min, b.Min) + Min(a.Max, b.Max)) / 2 } };
                    string message = enter ? "OnCollisionEnter" : "OnCollisionStay";
                    Engine.Send(a.gameObject, message, new Collision { collider = b, contacts = contact });
                    Engine.Send(b.gameObject, message, new Collision { collider = a, contacts = contact });
                }
            // Only trigger pairs get an exit message here; pairs that stop colliding get no
            // OnCollisionExit, which Unity would send.
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && (p.Item1.isTrigger || p.Item2.isTrigger)))
                Trigger(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Trigger(Collider a, Collider b, string message)
        {
            Engine.Send(a.gameObject, message, b);
            Engine.Send(b.gameObject, message, a);
        }

        static bool Overlap(Collider a, Collider b) =>
            a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y && a.Min.z < b.Max.z && b.Min.z < a.Max.z;

        static Vector3 Min(Vector3 a, Vector3 b) => new(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
        static Vector3 Max(Vector3 a, Vector3 b) => new(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

        /// <summary>Moves a body's box out of a static box along the shallowest axis, stopping it on that axis.</summary>
        static void PushOut(Rigidbody body, Collider moving, Collider fixedBox)
        {
            var push = Vector3.zero;
            float least = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float up = Axis(fixedBox.Max, i) - Axis(moving.Min, i), down = Axis(moving.Max, i) - Axis(fixedBox.Min, i);
                float depth = Math.Min(up, down);
                if (depth >= least) continue;
                least = depth;
                float sign = up < down ? 1 : -1;
                push = new Vector3(i == 0 ? sign * depth : 0, i == 1 ? sign * depth : 0, i == 2 ? sign * depth : 0);
            }
            body.transform.position += push;
            if (push.x * body.velocity.x < 0) body.velocity.x = 0;
            if (push.y * body.velocity.y < 0) body.velocity.y = 0;
            if (push.z * body.velocity.z < 0) body.velocity.z = 0;
        }
    }
}
