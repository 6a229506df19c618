// Stand-in for the engine's physics without forces: box colliders, raycasts, trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// There are no forces, and only box colliders are raycast. Each frame, overlapping world
    /// bounding boxes of active colliders send trigger and collision messages. These overlaps are
    /// tracked between frames to pick Enter, Stay or Exit.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if (r)
                        return r;
                }
                return null;
            }
        }

        internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
        public Bounds bounds { get { return WorldBounds(); } }

        internal bool Active() { return enabled && !destroyed && gameObject.IsFindable(); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // World axis-aligned bounds of the oriented box.
        internal override Bounds WorldBounds()
        {
            Vector3 e = size * 0.5f;
            Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
            return b;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return rigidbody ? rigidbody.transform : collider.transform; } }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal static readonly List<Collider> colliders = new List<Collider>();
        // Overlapping pairs of the last frame (lower instance id first) and whether it was a trigger pair.
        static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>(new PairComparer());

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero)
                return false;
            bool hit = false;
            foreach (Collider c in colliders)
            {
                // Only BoxColliders can be hit here; Unity's raycast hits every collider type.
                if (!(c is BoxCollider box) || (layerMask & (1 << c.gameObject.layer)) == 0 || !c.Active())
                    continue;
                if (RayBox(box, origin, d, out float dist) && dist <= maxDistance && (!hit || dist < hitInfo.distance))
                {
                    hit = true;
                    hitInfo = new RaycastHit { point = origin + d * dist, distance = dist, collider = c };
                }
            }
            return hit;
        }

        static float Axis(Vector3 v, int k) { return k == 0 ? v.x : k == 1 ? v.y : v.z; }

        // Slab test in the box's local space; a ray starting inside the box does not hit it.
        static bool RayBox(BoxCollider box, Vector3 origin, Vector3 d, out float dist)
        {
            dist = 0f;
            Transform t = box.transform;
            Vector3 lo = t.InverseTransformPoint(origin);
            Vector3 ld = t.InverseTransformPoint(origin + d) - lo;
            Vector3 half = new Vector3(Math.Abs(box.size.x), Math.Abs(box.size.y), Math.Abs(box.size.z)) * 0.5f;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            bool crossed = false;
            for (int k = 0; k < 3; k++)
            {
                float o = Axis(lo, k), dk = Axis(ld, k), min = Axis(box.center, k) - Axis(half, k), max = Axis(box.center, k) + Axis(half, k);
                if (float.IsNaN(o) || float.IsNaN(dk) || float.IsInfinity(o))
                    return false;
                if (Math.Abs(dk) < 1e-12f)
                {
                    if (o < min || o > max)
                        return false;
                    continue;
                }
                float t1 = (min - o) / dk, t2 = (max - o) / dk;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                crossed = true;
                enter = Math.Max(enter, t1);
                exit = Math.Min(exit, t2);
            }
            if (!crossed || enter > exit || enter < 0f)
                return false;
            dist = enter;
            return true;
        }

        // Each frame: overlapping world bounds where a Rigidbody takes part send Enter/Stay/Exit to both sides.
        // Triggers need one body; collisions need one non-kinematic body.
        internal static void Tick()
        {
            List<Collider> act = colliders.FindAll(c => c.Active());
            Bounds[] bounds = new Bounds[act.Count];
            Rigidbody[] bodies = new Rigidbody[act.Count];
            for (int i = 0; i < act.Count; i++)
            {
                bounds[i] = act[i].bounds;
                bodies[i] = act[i].attachedRigidbody;
            }
            Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>(new PairComparer());
            for (int i = 0; i < act.Count; i++)
            {
                if (!bodies[i])
                    continue;
                for (int j = 0; j < act.Count; j++)
                {
                    // No layer collision matrix is consulted here, unlike Unity, where
                    // Physics.IgnoreLayerCollision removes such pairs.
                    if (j == i || (bodies[j] && j < i) || ReferenceEquals(bodies[i], bodies[j]) || !Overlap(bounds[i], bounds[j]))
                        continue;
                    bool trigger = act[i].isTrigger || act[j].isTrigger;
                    if (!trigger && bodies[i].isKinematic && (!bodies[j] || bodies[j].isKinematic))
                        continue;
                    Collider a = act[i], b = act[j];
                    if (a.GetInstanceID() > b.GetInstanceID())
                        (a, b) = (b, a);
                    now[(a, b)] = trigger;
                }
            }
            foreach (KeyValuePair<(Collider, Collider), bool> p in now)
            {
                bool stay = touching.TryGetValue(p.Key, out bool was) && was == p.Value;
                Notify(p.Key.Item1, p.Key.Item2, p.Value, stay ? "Stay" : "Enter");
            }
            foreach (KeyValuePair<(Collider, Collider), bool> p in touching)
                if (!now.ContainsKey(p.Key) && p.Key.Item1.Active() && p.Key.Item2.Active())
                    Notify(p.Key.Item1, p.Key.Item2, p.Value, "Exit");
            touching = now;
        }

        // Strict: boxes that only touch (a car resting on a road) do not count.
        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
            // This compares axis-aligned world bounds, so rotated boxes can count as overlapping
            // where Unity's shape test finds no contact.
            return a0.x < b1.x && a1.x > b0.x && a0.y < b1.y && a1.y > b0.y && a0.z < b1.z && a1.z > b0.z;
        }

        static void Notify(Collider a, Collider b, bool trigger, string phase)
        {
            if (trigger)
            {
                Deliver(a, "OnTrigger" + phase, typeof(Collider), b);
                Deliver(b, "OnTrigger" + phase, typeof(Collider), a);
                return;
            }
            Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            Vector3 va = ra ? ra.velocity : Vector3.zero, vb = rb ? rb.velocity : Vector3.zero;
            Bounds ba = a.bounds, bb = b.bounds;
            Vector3 lo = Vector3.Max(ba.min, bb.min), hi = Vector3.Min(ba.max, bb.max);
            // A single contact at the centre of the bounds overlap is reported, where Unity
            // reports the actual contact points.
            Vector3 point = (lo + hi) * 0.5f;
            Deliver(a, "OnCollision" + phase, typeof(Collision), MakeCollision(b, rb, va - vb, point));
            Deliver(b, "OnCollision" + phase, typeof(Collision), MakeCollision(a, ra, vb - va, point));
        }

        static Collision MakeCollision(Collider other, Rigidbody otherBody, Vector3 relative, Vector3 point)
        {
            ContactPoint cp = new ContactPoint { point = point };
            return new Collision { collider = other, rigidbody = otherBody, relativeVelocity = relative, contacts = new[] { cp } };
        }

        // To every script on the collider's object, and on its Rigidbody's object when that is another one.
        static void Deliver(Collider target, string message, Type argType, object arg)
        {
            Rigidbody body = target.attachedRigidbody;
            Send(target.gameObject, message, argType, arg);
            if (body && !ReferenceEquals(body.gameObject, target.gameObject))
                Send(body.gameObject, message, argType, arg);
        }

        static void Send(GameObject go, string message, Type argType, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && b.awoken)
                    Engine.Send(b, message, argType, arg);
        }

        internal static void Reset()
        {
            colliders.Clear();
            touching = new Dictionary<(Collider, Collider), bool>(new PairComparer());
        }

        sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) x, (Collider, Collider) y)
            {
                return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2);
            }

            public int GetHashCode((Collider, Collider) p) { return p.Item1.GetInstanceID() * 31 + p.Item2.GetInstanceID(); }
        }
    }
}
