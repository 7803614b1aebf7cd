// Stand-in for the Unity engine's Physics: raycasts against collider boxes, rigidbody motion and trigger messages, stepped by the frame loop.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Raycasts and trigger tests use the boxes from Collider.GetWorldBox, and Step moves each
    /// Rigidbody before testing overlaps. Pairs of two solid colliders get no OnCollisionEnter,
    /// OnCollisionStay or OnCollisionExit messages, unlike Unity.
    /// </summary>
    public static class Physics
    {
        // Every layer but "Ignore Raycast", as Unity's default.
        const int DefaultRaycastLayers = ~(1 << 2);
        internal const float ContactSlop = 1E-04f;
        internal static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);

        // Collider pairs that overlapped at the last step (a trigger and anything).
        static HashSet<ColliderPair> _touching = new HashSet<ColliderPair>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        // The nearest box the ray enters within maxDistance, on a layer in layerMask. Trigger boxes are hit too
        // (Unity's default), and a box the ray starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f)
                return false;
            bool found = false;
            float best = maxDistance;
            foreach (Collider col in ActiveColliders())
            {
                if ((layerMask & (1 << col.gameObject.layer)) == 0)
                    continue;
                Vector3 c, e;
                col.GetWorldBox(out c, out e);
                float t;
                Vector3 normal;
                if (RayBox(origin, dir, c, e, out t, out normal) && t <= best)
                {
                    best = t;
                    found = true;
                    hitInfo.point = origin + dir * t;
                    hitInfo.normal = normal;
                    hitInfo.distance = t;
                    hitInfo._collider = col;
                }
            }
            return found;
        }

        static bool RayBox(Vector3 o, Vector3 d, Vector3 c, Vector3 e, out float tHit, out Vector3 normal)
        {
            tHit = 0f;
            normal = Vector3.zero;
            float tMin = float.NegativeInfinity;
            float tMax = float.PositiveInfinity;
            int hitAxis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = Axis(o, i), di = Axis(d, i);
                float lo = Axis(c, i) - Axis(e, i), hi = Axis(c, i) + Axis(e, i);
                if (Math.Abs(di) < 1E-08f)
                {
                    if (oi < lo || oi > hi)
                        return false;
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2)
                {
                    float s = t1;
                    t1 = t2;
                    t2 = s;
                }
                if (t1 > tMin)
                {
                    tMin = t1;
                    hitAxis = i;
                }
                if (t2 < tMax)
                    tMax = t2;
            }
            if (hitAxis < 0 || tMin > tMax || tMin < 0f)
                return false;
            tHit = tMin;
            normal = SetAxis(Vector3.zero, hitAxis, -Math.Sign(Axis(d, hitAxis)));
            return true;
        }

        // Called by the frame loop once per frame, after FixedUpdate: moves the rigidbodies, then sends
        // OnTriggerEnter / OnTriggerStay / OnTriggerExit(Collider other) to both objects of each pair that
        // starts, goes on or stops overlapping where at least one is a trigger. A pair whose collider was
        // disabled, deactivated or destroyed is dropped without OnTriggerExit, as in Unity.
        internal static void Step()
        {
            // Takes one step per frame with the frame's deltaTime, where Unity takes as many steps
            // of its fixed timestep as the elapsed time needs.
            float dt = Time.deltaTime;
            if (dt <= 0f)
                return;
            foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
                ((Rigidbody)o).Integrate(dt);

            List<Collider> cols = ActiveColliders();
            Vector3[] centers = new Vector3[cols.Count];
            Vector3[] extents = new Vector3[cols.Count];
            for (int i = 0; i < cols.Count; i++)
                cols[i].GetWorldBox(out centers[i], out extents[i]);

            HashSet<ColliderPair> now = new HashSet<ColliderPair>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    // Any pair with a trigger counts even when neither object has a Rigidbody,
                    // unlike Unity, which sends trigger messages only when at least one of the two
                    // has a Rigidbody (a CharacterController counts as one).
                    if (!cols[i].isTrigger && !cols[j].isTrigger)
                        continue;
                    if (cols[i].gameObject == cols[j].gameObject)
                        continue;
                    if (Overlap(centers[i], extents[i], centers[j], extents[j]))
                        now.Add(new ColliderPair(cols[i], cols[j]));
                }
            }

            HashSet<Collider> alive = new HashSet<Collider>(cols, ReferenceEqualityComparer.Instance);
            HashSet<ColliderPair> before = _touching;
            _touching = now;
            foreach (ColliderPair pair in now)
            {
                string message = before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(pair.a, message, pair.b);
                Send(pair.b, message, pair.a);
            }
            foreach (ColliderPair pair in before)
            {
                if (now.Contains(pair) || !alive.Contains(pair.a) || !alive.Contains(pair.b))
                    continue;
                Send(pair.a, "OnTriggerExit", pair.b);
                Send(pair.b, "OnTriggerExit", pair.a);
            }
        }

        static void Send(Collider to, string message, Collider other)
        {
            if (to == null || other == null || !to.gameObject.activeInHierarchy)
                return;
            to.gameObject.SendMessageInternal(message, other);
        }

        // Enabled colliders on active scene objects.
        internal static List<Collider> ActiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (c.enabled && c.gameObject.activeInHierarchy)
                    list.Add(c);
            }
            return list;
        }

        static bool Overlap(Vector3 ca, Vector3 ea, Vector3 cb, Vector3 eb)
        {
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(Axis(ca, i) - Axis(cb, i)) >= Axis(ea, i) + Axis(eb, i) - ContactSlop)
                    return false;
            }
            return true;
        }

        internal static bool OverlapOtherAxes(Vector3 ca, Vector3 ea, Vector3 cb, Vector3 eb, int axis)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i != axis && Math.Abs(Axis(ca, i) - Axis(cb, i)) >= Axis(ea, i) + Axis(eb, i) - ContactSlop)
                    return false;
            }
            return true;
        }

        internal static Vector3 Abs(Vector3 v)
        {
            return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        }

        internal static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        internal static Vector3 SetAxis(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value;
            else if (axis == 1) v.y = value;
            else v.z = value;
            return v;
        }

        // An unordered pair of colliders, compared by reference.
        struct ColliderPair : IEquatable<ColliderPair>
        {
            public readonly Collider a;
            public readonly Collider b;

            public ColliderPair(Collider a, Collider b)
            {
                this.a = a;
                this.b = b;
            }

            public bool Equals(ColliderPair other)
            {
                return (ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b))
                    || (ReferenceEquals(a, other.b) && ReferenceEquals(b, other.a));
            }

            public override bool Equals(object obj)
            {
                return obj is ColliderPair && Equals((ColliderPair)obj);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
            }
        }
    }
}
