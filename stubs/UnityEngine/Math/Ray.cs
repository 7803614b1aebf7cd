// Stand-in for the Unity engine's Ray and RaycastHit: a half-line and what a raycast hit.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public override string ToString()
        {
            return "Origin: " + origin + ", Dir: " + direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        internal Collider _collider;

        public Collider collider { get { return _collider; } }
        /// <summary>
        /// Unity prefers the hit rigidbody's transform; this stub uses only the collider's.
        /// </summary>
        public Transform transform { get { return _collider != null ? _collider.transform : null; } }
    }
}
