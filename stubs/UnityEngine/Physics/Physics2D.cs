// Stand-in for Unity's Physics2D and RaycastHit2D: gravity and the queries src calls, over the plain shapes.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider2D collider { get; internal set; }

        public Rigidbody2D rigidbody
        {
            get { return collider != null ? collider.attachedRigidbody : null; }
        }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    // Where several colliders are found, the one with the lowest transform z comes first.
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            return First(OverlapPointAll(point, layerMask));
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in PhysicsEngine.Live2D())
            {
                if (PhysicsEngine.InMask(c.gameObject, layerMask) && PhysicsEngine.Contains(c.WorldShape(), point))
                {
                    found.Add(c);
                }
            }
            return ByDepth(found);
        }

        // The angle is not used: boxes stay axis-aligned.
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
        {
            return First(OverlapBoxAll(point, size, angle, layerMask));
        }

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
        {
            Vector3 half = new Vector3(System.Math.Abs(size.x) * 0.5f, System.Math.Abs(size.y) * 0.5f, 0f);
            return Overlap(PhysicsEngine.Flat(PhysicsEngine.Shape.Cuboid(new Vector3(point.x, point.y, 0f), half)), layerMask);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return First(Overlap(PhysicsEngine.Flat(PhysicsEngine.Shape.Sphere(new Vector3(point.x, point.y, 0f), radius)), layerMask));
        }

        // A zero direction tests the origin as a point. A ray that starts inside a collider hits it at distance 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            if (direction.x == 0f && direction.y == 0f)
            {
                Collider2D c = OverlapPoint(origin, layerMask);
                return c == null ? new RaycastHit2D() : new RaycastHit2D { point = origin, collider = c };
            }
            float len = (float)System.Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector3 o = new Vector3(origin.x, origin.y, 0f);
            Vector3 d = new Vector3(direction.x / len, direction.y / len, 0f);
            RaycastHit2D best = new RaycastHit2D();
            List<Collider2D> all = new List<Collider2D>();
            foreach (Collider2D c in PhysicsEngine.Live2D())
            {
                all.Add(c);
            }
            foreach (Collider2D c in ByDepth(all))
            {
                if (!PhysicsEngine.InMask(c.gameObject, layerMask))
                {
                    continue;
                }
                float t;
                Vector3 n;
                if (PhysicsEngine.RayHit(c.WorldShape(), o, d, distance, true, out t, out n) && (best.collider == null || t < best.distance))
                {
                    Vector3 p = o + d * t;
                    best = new RaycastHit2D { point = new Vector2(p.x, p.y), normal = new Vector2(n.x, n.y), distance = t, collider = c };
                }
            }
            return best;
        }

        // A ray along z tests its x, y as a point, taking the collider met first along the ray
        // (the lowest z for a ray towards +z); other rays are cast in the x, y plane.
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector3 o = ray.origin;
            Vector3 d = ray.direction.normalized;
            // A slanted ray becomes a 2D raycast along its x, y part with z dropped; Unity instead
            // finds where the 3D ray crosses each collider's plane.
            if (System.Math.Abs(d.x) > 1e-6f || System.Math.Abs(d.y) > 1e-6f)
            {
                return Raycast(new Vector2(o.x, o.y), new Vector2(d.x, d.y), distance, layerMask);
            }
            RaycastHit2D best = new RaycastHit2D();
            float bestT = 0f;
            foreach (Collider2D c in OverlapPointAll(new Vector2(o.x, o.y), layerMask))
            {
                float t = d.z == 0f ? 0f : (c.transform.position.z - o.z) / d.z;
                if (t < 0f || t > distance)
                {
                    continue;
                }
                if (best.collider == null || t < bestT)
                {
                    bestT = t;
                    best = new RaycastHit2D { point = new Vector2(o.x, o.y), normal = new Vector2(0f, 0f), distance = t, collider = c };
                }
            }
            return best;
        }

        private static Collider2D[] Overlap(PhysicsEngine.Shape probe, int layerMask)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in PhysicsEngine.Live2D())
            {
                if (PhysicsEngine.InMask(c.gameObject, layerMask) && PhysicsEngine.Overlaps(c.WorldShape(), probe))
                {
                    found.Add(c);
                }
            }
            return ByDepth(found);
        }

        private static Collider2D First(Collider2D[] found)
        {
            return found.Length == 0 ? null : found[0];
        }

        // Stable sort by transform z, lowest first; equal z keeps creation order.
        private static Collider2D[] ByDepth(List<Collider2D> found)
        {
            Collider2D[] sorted = found.ToArray();
            float[] keys = new float[sorted.Length];
            int[] order = new int[sorted.Length];
            for (int i = 0; i < sorted.Length; i++)
            {
                keys[i] = sorted[i].transform.position.z;
                order[i] = i;
            }
            System.Array.Sort(order, (a, b) => keys[a] != keys[b] ? keys[a].CompareTo(keys[b]) : a.CompareTo(b));
            Collider2D[] result = new Collider2D[sorted.Length];
            for (int i = 0; i < order.Length; i++)
            {
                result[i] = sorted[order[i]];
            }
            return result;
        }
    }
}
