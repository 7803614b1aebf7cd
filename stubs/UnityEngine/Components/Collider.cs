// Stand-in for the Unity engine's Collider, BoxCollider, CharacterController, CollisionFlags and ControllerColliderHit: axis-aligned boxes only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every collider is reduced to an axis-aligned box, read through GetWorldBox by Move here and
    /// by the raycasts and trigger tests in Physics. A rotated BoxCollider therefore blocks and is
    /// hit in the empty corners of its enclosing box, where Unity tests the oriented box itself.
    /// </summary>
    public abstract class Collider : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool isTrigger;

        // The world-space box (centre and half size) that this collider takes up; rotation widens it to the enclosing axis-aligned box.
        internal abstract void GetWorldBox(out Vector3 center, out Vector3 extents);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void GetWorldBox(out Vector3 worldCenter, out Vector3 extents)
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            Quaternion rotation = t.rotation;
            worldCenter = t.TransformPoint(center);
            extents = Physics.Abs(rotation * Vector3.right) * Math.Abs(size.x * scale.x * 0.5f)
                + Physics.Abs(rotation * Vector3.up) * Math.Abs(size.y * scale.y * 0.5f)
                + Physics.Abs(rotation * Vector3.forward) * Math.Abs(size.z * scale.z * 0.5f);
        }
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public class ControllerColliderHit
    {
        internal Collider _collider;
        internal Vector3 _normal;
        internal Vector3 _point;

        public Collider collider { get { return _collider; } }
        public GameObject gameObject { get { return _collider.gameObject; } }
        public Vector3 normal { get { return _normal; } }
        public Vector3 point { get { return _point; } }
    }

    // An upright capsule, taken as the box around it; Move slides it axis by axis (y, then x, then z) and stops it at solid boxes.
    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float height = 2f;
        public float radius = 0.5f;

        [NonSerialized]
        CollisionFlags _flags;

        public bool isGrounded { get { return (_flags & CollisionFlags.Below) != 0; } }

        internal override void GetWorldBox(out Vector3 worldCenter, out Vector3 extents)
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.z));
            float h = Math.Max(height * Math.Abs(scale.y), 2f * r);
            worldCenter = t.TransformPoint(center);
            extents = new Vector3(r, h * 0.5f, r);
        }

        /// <summary>
        /// Unlike Unity's CharacterController, there is no slope limit, step offset or skin width,
        /// so any box in the way on an axis stops motion on that axis, however low it is.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled)
                return CollisionFlags.None;

            Vector3 c, e;
            GetWorldBox(out c, out e);
            List<Collider> solids = new List<Collider>();
            List<Vector3> centers = new List<Vector3>();
            List<Vector3> extents = new List<Vector3>();
            foreach (Collider other in Physics.ActiveColliders())
            {
                if (other.isTrigger || other.gameObject == gameObject)
                    continue;
                Vector3 oc, oe;
                other.GetWorldBox(out oc, out oe);
                solids.Add(other);
                centers.Add(oc);
                extents.Add(oe);
            }

            CollisionFlags flags = CollisionFlags.None;
            List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
            Vector3 moved = Vector3.zero;
            int[] order = { 1, 0, 2 };
            foreach (int axis in order)
            {
                float want = Physics.Axis(motion, axis);
                if (want == 0f)
                    continue;
                float cc = Physics.Axis(c, axis);
                float ce = Physics.Axis(e, axis);
                float allowed = Math.Abs(want);
                List<int> blockers = new List<int>();
                List<float> gaps = new List<float>();
                for (int i = 0; i < solids.Count; i++)
                {
                    if (!Physics.OverlapOtherAxes(c, e, centers[i], extents[i], axis))
                        continue;
                    float oc = Physics.Axis(centers[i], axis);
                    float oe = Physics.Axis(extents[i], axis);
                    // The free distance before the boxes touch; boxes already overlapped are let go.
                    float gap = want > 0f ? (oc - oe) - (cc + ce) : (cc - ce) - (oc + oe);
                    if (gap < -Physics.ContactSlop || gap >= Math.Abs(want))
                        continue;
                    blockers.Add(i);
                    gaps.Add(gap);
                    allowed = Math.Min(allowed, Math.Max(gap, 0f));
                }
                if (blockers.Count > 0)
                {
                    float sign = Math.Sign(want);
                    if (axis == 1)
                        flags |= sign < 0f ? CollisionFlags.Below : CollisionFlags.Above;
                    else
                        flags |= CollisionFlags.Sides;
                    Vector3 normal = Physics.SetAxis(Vector3.zero, axis, -sign);
                    for (int k = 0; k < blockers.Count; k++)
                    {
                        if (gaps[k] > allowed + Physics.ContactSlop)
                            continue;
                        ControllerColliderHit hit = new ControllerColliderHit();
                        hit._collider = solids[blockers[k]];
                        hit._normal = normal;
                        hit._point = Physics.SetAxis(c, axis, cc + sign * (ce + allowed));
                        hits.Add(hit);
                    }
                }
                float step = Math.Sign(want) * allowed;
                c = Physics.SetAxis(c, axis, cc + step);
                moved = Physics.SetAxis(moved, axis, step);
            }

            transform.position = transform.position + moved;
            _flags = flags;
            foreach (ControllerColliderHit hit in hits)
                gameObject.SendMessageInternal("OnControllerColliderHit", hit);
            return flags;
        }
    }
}
