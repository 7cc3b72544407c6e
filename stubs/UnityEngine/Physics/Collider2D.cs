// Stand-in for Unity's Collider2D, BoxCollider2D, CircleCollider2D, PolygonCollider2D and EdgeCollider2D: plain axis-aligned shapes, only the members src calls.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }

        // The Rigidbody2D on this object or the nearest parent.
        public Rigidbody2D attachedRigidbody
        {
            get { return PhysicsEngine.Body<Rigidbody2D>(transform); }
        }

        // World bounds; z is the transform's, with no depth. Empty while the collider is disabled or
        // its object inactive, as in Unity.
        public Bounds bounds
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }
                PhysicsEngine.Shape s = WorldShape();
                Bounds b = s.ToBounds();
                return new Bounds(new Vector3(b.center.x, b.center.y, transform.position.z), new Vector3(b.size.x, b.size.y, 0f));
            }
        }

        internal abstract PhysicsEngine.Shape WorldShape();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override PhysicsEngine.Shape WorldShape()
        {
            return PhysicsEngine.Flat(PhysicsEngine.Box(transform, new Vector3(offset.x, offset.y, 0f), new Vector3(size.x * 0.5f, size.y * 0.5f, 0f)));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override PhysicsEngine.Shape WorldShape()
        {
            return PhysicsEngine.Flat(PhysicsEngine.Ball(transform, new Vector3(offset.x, offset.y, 0f), radius));
        }
    }

    // Treated as the box around its points; a new one is a 1x1 square.
    public class PolygonCollider2D : Collider2D
    {
        private Vector2[] shapePoints = new Vector2[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        // The collider keeps its own copy of the array.
        public Vector2[] points
        {
            get { return (Vector2[])shapePoints.Clone(); }
            set { shapePoints = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        internal override PhysicsEngine.Shape WorldShape()
        {
            return PhysicsEngine.PointsBox(transform, offset, shapePoints);
        }
    }

    // Treated as the box around its points (no thickness where the line is flat).
    public class EdgeCollider2D : Collider2D
    {
        private Vector2[] edgePoints = new Vector2[] { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        // The collider keeps its own copy of the array.
        public Vector2[] points
        {
            get { return (Vector2[])edgePoints.Clone(); }
            set { edgePoints = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        internal override PhysicsEngine.Shape WorldShape()
        {
            return PhysicsEngine.PointsBox(transform, offset, edgePoints);
        }
    }
}
