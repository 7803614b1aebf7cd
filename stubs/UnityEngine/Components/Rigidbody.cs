// Stand-in for the Unity engine's Rigidbody and ForceMode: a body moved by its velocity, forces and gravity at each physics step (it collides with nothing).
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    // Mass 1 and an inertia of 1 on every axis.
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;

        // The motion is not copied by Instantiate.
        [System.NonSerialized]
        public Vector3 velocity;
        [System.NonSerialized]
        Vector3 _angularVelocity;
        [System.NonSerialized]
        Vector3 _acceleration;
        [System.NonSerialized]
        Vector3 _angularAcceleration;

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic)
                return;
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
                _acceleration += force;
            else
                velocity += force;
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic)
                return;
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
                _angularAcceleration += torque;
            else
                _angularVelocity += torque;
        }

        public void AddRelativeTorque(Vector3 torque)
        {
            AddTorque(transform.rotation * torque, ForceMode.Force);
        }

        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                // Angular velocity is never damped or capped here, unlike Unity, whose bodies
                // default to an angular drag of 0.05 and a maximum angular velocity of 7 radians
                // per second.
                velocity += (useGravity ? _acceleration + Physics.Gravity : _acceleration) * dt;
                _angularVelocity += _angularAcceleration * dt;
                transform.position = transform.position + velocity * dt;
                float w = _angularVelocity.magnitude;
                if (w > 0f)
                    transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, _angularVelocity / w) * transform.rotation;
            }
            _acceleration = Vector3.zero;
            _angularAcceleration = Vector3.zero;
        }
    }
}
