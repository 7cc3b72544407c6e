// Stand-in for Unity's Collider, BoxCollider and SphereCollider: plain axis-aligned shapes, only the members src calls.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial sharedMaterial { get; set; }

        // The Rigidbody on this object or the nearest parent.
        public Rigidbody attachedRigidbody
        {
            get { return PhysicsEngine.Body<Rigidbody>(transform); }
        }

        // Empty while the collider is disabled or its object inactive, as in Unity.
        public Bounds bounds
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }
                return WorldShape().ToBounds();
            }
        }

        internal abstract PhysicsEngine.Shape WorldShape();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override PhysicsEngine.Shape WorldShape()
        {
            return PhysicsEngine.Box(transform, center, size * 0.5f);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override PhysicsEngine.Shape WorldShape()
        {
            return PhysicsEngine.Ball(transform, center, radius);
        }
    }
}
