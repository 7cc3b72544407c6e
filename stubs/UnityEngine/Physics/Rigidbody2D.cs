// Stand-in for Unity's Rigidbody2D: plain, only the members src calls (plus mass and gravityScale). PhysicsEngine.Step integrates it.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        // Degrees per second, as in Unity.
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        public Vector2 centerOfMass { get; set; }
        /// <summary>
        /// Stored only: Integrate never reads it, so the transform moves in whole physics steps,
        /// whereas Unity interpolates a body's transform between steps when interpolation is set.
        /// </summary>
        public RigidbodyInterpolation2D interpolation { get; set; }

        internal Vector2 pendingAcceleration;
        internal float pendingAngularAcceleration;
        internal bool woken;

        // Degrees about z, read from and written to the transform.
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set
            {
                Vector3 e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(e.x, e.y, value);
            }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic)
            {
                return;
            }
            woken = true;
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force / mass;
            }
            else
            {
                pendingAcceleration += force / mass;
            }
        }

        // The body is treated as a unit disc of its mass: torque over mass gives the angular change.
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic)
            {
                return;
            }
            woken = true;
            if (mode == ForceMode2D.Impulse)
            {
                // Unity divides torque by the body's rotational inertia, not by its mass, so the
                // same torque turns a body differently here.
                angularVelocity += torque / mass * PhysicsEngine.Rad2Deg;
            }
            else
            {
                pendingAngularAcceleration += torque / mass * PhysicsEngine.Rad2Deg;
            }
        }

        // The force pushes the centre of mass and turns the body by the torque about it.
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic)
            {
                return;
            }
            Vector3 com = transform.position + transform.rotation * new Vector3(centerOfMass.x, centerOfMass.y, 0f);
            float rx = position.x - com.x;
            float ry = position.y - com.y;
            AddForce(force, mode);
            AddTorque(rx * force.y - ry * force.x, mode);
        }

        internal bool Dynamic
        {
            get { return !isKinematic; }
        }

        internal void Integrate(float dt)
        {
            Vector2 a = pendingAcceleration;
            float wa = pendingAngularAcceleration;
            pendingAcceleration = Vector2.zero;
            pendingAngularAcceleration = 0f;
            // A kinematic body stands still in this stub even with a velocity set, unlike Unity,
            // where a kinematic Rigidbody2D still moves by its velocity and only ignores forces
            // and gravity.
            if (isKinematic)
            {
                return;
            }
            a += Physics2D.gravity * gravityScale;
            Vector2 v = (velocity + a * dt) * PhysicsEngine.Damping(drag, dt);
            velocity = v;
            if (v.x != 0f || v.y != 0f)
            {
                transform.position += new Vector3(v.x * dt, v.y * dt, 0f);
            }
            float w = (angularVelocity + wa * dt) * PhysicsEngine.Damping(angularDrag, dt);
            angularVelocity = w;
            if (w != 0f)
            {
                rotation = rotation + w * dt;
            }
        }
    }
}
