// Stand-in for Unity's Physics and RaycastHit: gravity, IgnoreCollision and the queries src calls, over the plain shapes.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }

        public Rigidbody rigidbody
        {
            get { return collider != null ? collider.attachedRigidbody : null; }
        }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            PhysicsEngine.IgnorePair(collider1, collider2, ignore);
        }

        // A ray that starts inside a collider does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero)
            {
                return false;
            }
            bool found = false;
            foreach (Collider c in PhysicsEngine.Live3D())
            {
                if (!PhysicsEngine.InMask(c.gameObject, layerMask))
                {
                    continue;
                }
                float t;
                Vector3 n;
                if (PhysicsEngine.RayHit(c.WorldShape(), origin, d, maxDistance, false, out t, out n) && (!found || t < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
                }
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            PhysicsEngine.Shape probe = PhysicsEngine.Shape.Sphere(position, radius);
            List<Collider> found = new List<Collider>();
            foreach (Collider c in PhysicsEngine.Live3D())
            {
                if (PhysicsEngine.InMask(c.gameObject, layerMask) && PhysicsEngine.Overlaps(c.WorldShape(), probe))
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }
    }
}
