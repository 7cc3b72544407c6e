// Stand-in for Unity's Rigidbody: plain, only the members src calls. PhysicsEngine.Step integrates it.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }

        // Accelerations from Force/Acceleration modes, used up by the next step.
        internal Vector3 pendingAcceleration;
        internal Vector3 pendingAngularAcceleration;
        // Set when a force or a velocity change arrives, so the body is not put to sleep in that step.
        internal bool woken;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity = Add(force, mode, ref pendingAcceleration, velocity);
        }

        // The body is treated as a unit sphere of its mass: torque over mass gives the angular change.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            angularVelocity = Add(torque, mode, ref pendingAngularAcceleration, angularVelocity);
        }

        // Force and Acceleration modes wait in pending for the next step; Impulse and VelocityChange
        // change the speed at once, which is returned. A kinematic body takes nothing.
        private Vector3 Add(Vector3 amount, ForceMode mode, ref Vector3 pending, Vector3 speed)
        {
            if (isKinematic)
            {
                return speed;
            }
            woken = true;
            switch (mode)
            {
                case ForceMode.Force:
                    pending += amount / mass;
                    break;
                case ForceMode.Acceleration:
                    pending += amount;
                    break;
                case ForceMode.Impulse:
                    speed += amount / mass;
                    break;
                case ForceMode.VelocityChange:
                    speed += amount;
                    break;
            }
            return speed;
        }

        internal bool Dynamic
        {
            get { return !isKinematic; }
        }

        internal void Integrate(float dt)
        {
            Vector3 a = pendingAcceleration;
            Vector3 wa = pendingAngularAcceleration;
            pendingAcceleration = Vector3.zero;
            pendingAngularAcceleration = Vector3.zero;
            if (isKinematic)
            {
                return;
            }
            if (useGravity)
            {
                a += Physics.gravity;
            }
            Vector3 v = (velocity + a * dt) * PhysicsEngine.Damping(drag, dt);
            v = PhysicsEngine.Freeze(v, constraints);
            velocity = v;
            if (v.x != 0f || v.y != 0f || v.z != 0f)
            {
                transform.position += v * dt;
            }

            Vector3 w = (angularVelocity + wa * dt) * PhysicsEngine.Damping(angularDrag, dt);
            w = PhysicsEngine.Freeze(w, constraints, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
            angularVelocity = w;
            if (w.x != 0f || w.y != 0f || w.z != 0f)
            {
                transform.eulerAngles += w * (PhysicsEngine.Rad2Deg * dt);
            }
        }
    }
}
