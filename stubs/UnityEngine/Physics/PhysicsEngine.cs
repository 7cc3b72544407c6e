// Stand-in for Unity's physics step: plain integration, push-out of axis-aligned shapes, collision and trigger messages (3D and 2D).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class PhysicsEngine
    {
        internal const float Rad2Deg = 57.29578f;
        // Shapes closer than this count as touching, so a resting body keeps its contact.
        private const float ContactOffset = 0.01f;
        // A touching body slower than this, with no force in the step, comes to rest.
        private const float SleepSpeed = 0.05f;
        // Half depth of 2D boxes: z never separates 2D shapes.
        private const float FlatDepth = 1e6f;

        // An axis-aligned box (c, h) or a sphere (c, r) in world space.
        internal struct Shape
        {
            internal Vector3 c;
            internal Vector3 h;
            internal float r;
            internal bool round;

            internal static Shape Sphere(Vector3 centre, float radius)
            {
                return new Shape { c = centre, r = radius, h = new Vector3(radius, radius, radius), round = true };
            }

            internal static Shape Cuboid(Vector3 centre, Vector3 half)
            {
                return new Shape { c = centre, h = half };
            }

            internal Bounds ToBounds()
            {
                return new Bounds(c, h * 2f);
            }
        }

        private sealed class Entry
        {
            internal Component col;
            internal Component body;
            internal bool dynamic;
            internal bool trigger;
            internal Shape s;
        }

        private sealed class Contact
        {
            internal Entry a;
            internal Entry b;
            internal bool trigger;
            internal Vector3 normal;    // out of b, towards a
            internal Vector3 point;
            internal Vector3 relative;  // a's velocity minus b's, before the push-out
        }

        // A pair of colliders in either order.
        private struct Pair
        {
            internal object x;
            internal object y;
            internal bool trigger;
        }

        private sealed class PairComparer : IEqualityComparer<Pair>
        {
            public bool Equals(Pair p, Pair q)
            {
                return p.trigger == q.trigger && ((ReferenceEquals(p.x, q.x) && ReferenceEquals(p.y, q.y)) || (ReferenceEquals(p.x, q.y) && ReferenceEquals(p.y, q.x)));
            }

            public int GetHashCode(Pair p)
            {
                return (RuntimeHelpers.GetHashCode(p.x) ^ RuntimeHelpers.GetHashCode(p.y)) + (p.trigger ? 1 : 0);
            }
        }

        private static readonly PairComparer comparer = new PairComparer();
        private static readonly HashSet<Pair> ignored = new HashSet<Pair>(comparer);
        private static Dictionary<Pair, Contact> last3D = new Dictionary<Pair, Contact>(comparer);
        private static Dictionary<Pair, Contact> last2D = new Dictionary<Pair, Contact>(comparer);

        // Forgets contacts and ignored pairs (for a fresh world).
        internal static void Reset()
        {
            ignored.Clear();
            last3D = new Dictionary<Pair, Contact>(comparer);
            last2D = new Dictionary<Pair, Contact>(comparer);
        }

        internal static void IgnorePair(Collider a, Collider b, bool ignore)
        {
            Pair p = new Pair { x = a, y = b };
            if (ignore)
            {
                ignored.Add(p);
            }
            else
            {
                ignored.Remove(p);
            }
        }

        internal static void Step(float dt)
        {
            // Active gives a fresh list, and nothing in the step runs game code, so the lists serve to the end.
            IEnumerable<Rigidbody> bodies3D = EngineLoop.Active<Rigidbody>();
            IEnumerable<Rigidbody2D> bodies2D = EngineLoop.Active<Rigidbody2D>();
            foreach (Rigidbody rb in bodies3D)
            {
                rb.Integrate(dt);
            }
            foreach (Rigidbody2D rb in bodies2D)
            {
                rb.Integrate(dt);
            }

            List<Entry> entries3D = new List<Entry>();
            foreach (Collider c in Live3D())
            {
                Rigidbody rb = c.attachedRigidbody;
                if (rb != null && !rb.detectCollisions)
                {
                    continue;
                }
                entries3D.Add(new Entry { col = c, body = rb, dynamic = rb != null && rb.Dynamic, trigger = c.isTrigger, s = c.WorldShape() });
            }
            List<Entry> entries2D = new List<Entry>();
            foreach (Collider2D c in Live2D())
            {
                Rigidbody2D rb = c.attachedRigidbody;
                entries2D.Add(new Entry { col = c, body = rb, dynamic = rb != null && rb.Dynamic, trigger = c.isTrigger, s = c.WorldShape() });
            }

            Dictionary<Pair, Contact> now3D = Collide(entries3D, true);
            Dictionary<Pair, Contact> now2D = Collide(entries2D, false);
            Dictionary<Pair, Contact> before3D = last3D;
            Dictionary<Pair, Contact> before2D = last2D;
            last3D = now3D;
            last2D = now2D;

            Settle(entries3D, now3D);
            Settle(entries2D, now2D);
            foreach (Rigidbody rb in bodies3D)
            {
                rb.woken = false;
            }
            foreach (Rigidbody2D rb in bodies2D)
            {
                rb.woken = false;
            }

            Report(before3D, now3D, false);
            Report(before2D, now2D, true);
        }

        // Finds the touching pairs and pushes dynamic bodies out of the solid colliders they run into.
        private static Dictionary<Pair, Contact> Collide(List<Entry> entries, bool with3D)
        {
            Dictionary<Pair, Contact> now = new Dictionary<Pair, Contact>(comparer);
            for (int i = 0; i < entries.Count; i++)
            {
                Entry a = entries[i];
                for (int j = i + 1; j < entries.Count; j++)
                {
                    Entry b = entries[j];
                    if (a.body == null && b.body == null)
                    {
                        continue;
                    }
                    if (a.body != null && ReferenceEquals(a.body, b.body))
                    {
                        continue;
                    }
                    bool trigger = a.trigger || b.trigger;
                    // Solid pairs need a moving body; kinematic and static ones pass through each other.
                    if (!trigger && !a.dynamic && !b.dynamic)
                    {
                        continue;
                    }
                    if (with3D && ignored.Count > 0 && ignored.Contains(new Pair { x = a.col, y = b.col }))
                    {
                        continue;
                    }
                    Vector3 n;
                    float pen;
                    Vector3 point;
                    if (!Touch(a.s, b.s, out n, out pen, out point) || pen < (trigger ? 0f : -ContactOffset))
                    {
                        continue;
                    }
                    Contact k = new Contact { a = a, b = b, trigger = trigger, normal = n, point = point, relative = Velocity(a.body) - Velocity(b.body) };
                    if (!trigger)
                    {
                        PushOut(entries, a, b, n, pen);
                    }
                    now[new Pair { x = a.col, y = b.col, trigger = trigger }] = k;
                }
            }
            return now;
        }

        private static void PushOut(List<Entry> entries, Entry a, Entry b, Vector3 n, float pen)
        {
            // Between two dynamic bodies the overlap is always split half and half, whatever their
            // masses, unlike Unity, whose solver lets the heavier body move less; against a
            // kinematic or static collider the dynamic one takes all of it.
            float shareA = a.dynamic ? (b.dynamic ? 0.5f : 1f) : 0f;
            float shareB = b.dynamic ? (a.dynamic ? 0.5f : 1f) : 0f;
            if (shareA > 0f)
            {
                StopInto(a.body, n);
                if (pen > 0f)
                {
                    Move(entries, a.body, n * (pen * shareA));
                }
            }
            if (shareB > 0f)
            {
                StopInto(b.body, -n);
                if (pen > 0f)
                {
                    Move(entries, b.body, n * (-pen * shareB));
                }
            }
        }

        // Zeroes the part of the body's velocity that goes against the normal.
        private static void StopInto(Component body, Vector3 n)
        {
            Vector3 v = Velocity(body);
            // Only the velocity part along the normal is removed, so contacts never bounce and
            // never slow sliding. The shared PhysicMaterial settings play no part here, unlike
            // Unity, where the material's friction and bounciness act on every contact.
            float into = Vector3.Dot(v, n);
            if (into < 0f)
            {
                SetVelocity(body, v - n * into);
            }
        }

        private static void Move(List<Entry> entries, Component body, Vector3 delta)
        {
            Rigidbody rb = body as Rigidbody;
            if (rb != null)
            {
                delta = Freeze(delta, rb.constraints);
            }
            // Push-out moves the body's position only; no contact ever adds spin, unlike Unity,
            // where a contact away from the centre of mass turns the body.
            body.transform.position += delta;
            foreach (Entry e in entries)
            {
                if (ReferenceEquals(e.body, body))
                {
                    e.s.c += delta;
                }
            }
        }

        // Touching dynamic bodies that have slowed to a crawl with no force come to rest.
        private static void Settle(List<Entry> entries, Dictionary<Pair, Contact> now)
        {
            HashSet<Component> touching = new HashSet<Component>();
            foreach (Contact k in now.Values)
            {
                if (!k.trigger)
                {
                    if (k.a.dynamic)
                    {
                        touching.Add(k.a.body);
                    }
                    if (k.b.dynamic)
                    {
                        touching.Add(k.b.body);
                    }
                }
            }
            foreach (Component body in touching)
            {
                Rigidbody rb = body as Rigidbody;
                if (rb != null)
                {
                    if (!rb.woken && rb.velocity.magnitude < SleepSpeed)
                    {
                        rb.velocity = Vector3.zero;
                        if (rb.angularVelocity.magnitude < SleepSpeed)
                        {
                            rb.angularVelocity = Vector3.zero;
                        }
                    }
                    continue;
                }
                Rigidbody2D rb2 = (Rigidbody2D)body;
                if (!rb2.woken && rb2.velocity.magnitude < SleepSpeed)
                {
                    rb2.velocity = Vector2.zero;
                }
            }
        }

        // Sends Enter for new pairs, Stay for kept ones and Exit for pairs that parted while both
        // colliders still take part (a destroyed, disabled or inactive collider drops out silently).
        private static void Report(Dictionary<Pair, Contact> before, Dictionary<Pair, Contact> now, bool flat)
        {
            List<KeyValuePair<Contact, string>> sends = new List<KeyValuePair<Contact, string>>();
            foreach (KeyValuePair<Pair, Contact> kv in now)
            {
                sends.Add(new KeyValuePair<Contact, string>(kv.Value, before.ContainsKey(kv.Key) ? "Stay" : "Enter"));
            }
            foreach (KeyValuePair<Pair, Contact> kv in before)
            {
                if (!now.ContainsKey(kv.Key) && TakesPart(kv.Value.a.col) && TakesPart(kv.Value.b.col))
                {
                    sends.Add(new KeyValuePair<Contact, string>(kv.Value, "Exit"));
                }
            }
            foreach (KeyValuePair<Contact, string> s in sends)
            {
                Contact k = s.Key;
                string message = (k.trigger ? "OnTrigger" : "OnCollision") + s.Value + (flat ? "2D" : "");
                Deliver(k.a, message, k.trigger ? (object)k.b.col : Describe(k, k.a, k.b, k.normal, k.relative, flat));
                Deliver(k.b, message, k.trigger ? (object)k.a.col : Describe(k, k.b, k.a, -k.normal, -k.relative, flat));
            }
        }

        private static object Describe(Contact k, Entry self, Entry other, Vector3 normal, Vector3 relative, bool flat)
        {
            if (flat)
            {
                ContactPoint2D p = new ContactPoint2D { point = new Vector2(k.point.x, k.point.y), normal = new Vector2(normal.x, normal.y), collider = (Collider2D)other.col, otherCollider = (Collider2D)self.col };
                return new Collision2D
                {
                    collider = (Collider2D)other.col,
                    otherCollider = (Collider2D)self.col,
                    rigidbody = (Rigidbody2D)other.body,
                    otherRigidbody = (Rigidbody2D)self.body,
                    relativeVelocity = new Vector2(relative.x, relative.y),
                    contacts = new ContactPoint2D[] { p }
                };
            }
            // Each collision carries exactly one contact point, the middle of the overlap or the
            // nearest box point, unlike Unity, where a Collision can hold several contacts.
            ContactPoint cp = new ContactPoint { point = k.point, normal = normal, thisCollider = (Collider)self.col, otherCollider = (Collider)other.col };
            return new Collision
            {
                collider = (Collider)other.col,
                rigidbody = (Rigidbody)other.body,
                relativeVelocity = relative,
                contacts = new ContactPoint[] { cp }
            };
        }

        // To the collider's object and, when the body sits elsewhere, to the body's object too.
        private static void Deliver(Entry e, string message, object arg)
        {
            if (e.col == null)
            {
                return;
            }
            GameObject go = e.col.gameObject;
            EngineLoop.Send(go, message, arg);
            if (e.body != null && e.body.gameObject != go)
            {
                EngineLoop.Send(e.body.gameObject, message, arg);
            }
        }

        private static bool TakesPart(Component c)
        {
            if (c == null || !c.gameObject.activeInHierarchy)
            {
                return false;
            }
            Collider c3 = c as Collider;
            return c3 != null ? c3.enabled : ((Collider2D)c).enabled;
        }

        // Enabled colliders on active objects, in creation order.
        internal static List<Collider> Live3D()
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in EngineLoop.Active<Collider>())
            {
                if (c != null && c.enabled)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        internal static List<Collider2D> Live2D()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in EngineLoop.Active<Collider2D>())
            {
                if (c != null && c.enabled)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        // The body (Rigidbody or Rigidbody2D) on this object or the nearest parent: a collider's attached one.
        internal static T Body<T>(Transform t) where T : Component
        {
            while (t != null)
            {
                T rb = t.GetComponent<T>();
                if (rb != null)
                {
                    return rb;
                }
                t = t.parent;
            }
            return null;
        }

        internal static bool InMask(GameObject go, int layerMask)
        {
            return (layerMask & (1 << go.layer)) != 0;
        }

        private static Vector3 Velocity(Component body)
        {
            Rigidbody rb = body as Rigidbody;
            if (rb != null)
            {
                return rb.velocity;
            }
            Rigidbody2D rb2 = body as Rigidbody2D;
            if (rb2 != null)
            {
                Vector2 v = rb2.velocity;
                return new Vector3(v.x, v.y, 0f);
            }
            return Vector3.zero;
        }

        private static void SetVelocity(Component body, Vector3 v)
        {
            Rigidbody rb = body as Rigidbody;
            if (rb != null)
            {
                rb.velocity = Freeze(v, rb.constraints);
                return;
            }
            ((Rigidbody2D)body).velocity = new Vector2(v.x, v.y);
        }

        internal static float Damping(float drag, float dt)
        {
            float f = 1f - drag * dt;
            return f < 0f ? 0f : (f > 1f ? 1f : f);
        }

        internal static Vector3 Freeze(Vector3 v, RigidbodyConstraints constraints)
        {
            return Freeze(v, constraints, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
        }

        // Zeroes each axis of v whose flag (x, y or z: position or rotation) is set in constraints.
        internal static Vector3 Freeze(Vector3 v, RigidbodyConstraints constraints, RigidbodyConstraints x, RigidbodyConstraints y, RigidbodyConstraints z)
        {
            if ((constraints & x) != 0)
            {
                v.x = 0f;
            }
            if ((constraints & y) != 0)
            {
                v.y = 0f;
            }
            if ((constraints & z) != 0)
            {
                v.z = 0f;
            }
            return v;
        }

        // ---- shapes from the transform ----

        // The world scale: local scales multiplied up the parents.
        internal static Vector3 Scale(Transform t)
        {
            Vector3 s = new Vector3(1f, 1f, 1f);
            while (t != null)
            {
                Vector3 l = t.localScale;
                s = new Vector3(s.x * l.x, s.y * l.y, s.z * l.z);
                t = t.parent;
            }
            return s;
        }

        private static Vector3 Centre(Transform t, Vector3 local, Vector3 scale)
        {
            return t.position + t.rotation * new Vector3(local.x * scale.x, local.y * scale.y, local.z * scale.z);
        }

        // A box of half size `half` around `centre` (local), scaled, and widened to stay axis-aligned when turned.
        internal static Shape Box(Transform t, Vector3 centre, Vector3 half)
        {
            Vector3 s = Scale(t);
            // A turned box becomes the axis-aligned box that encloses it, so it collides as a
            // larger, unturned box, unlike Unity, which tests the turned box itself. For example,
            // a cube of half size 0.5 turned 45 degrees about z gets half sizes of about 0.707 in
            // x and y.
            Vector3 hx = t.rotation * new Vector3(System.Math.Abs(half.x * s.x), 0f, 0f);
            Vector3 hy = t.rotation * new Vector3(0f, System.Math.Abs(half.y * s.y), 0f);
            Vector3 hz = t.rotation * new Vector3(0f, 0f, System.Math.Abs(half.z * s.z));
            Vector3 h = new Vector3(
                System.Math.Abs(hx.x) + System.Math.Abs(hy.x) + System.Math.Abs(hz.x),
                System.Math.Abs(hx.y) + System.Math.Abs(hy.y) + System.Math.Abs(hz.y),
                System.Math.Abs(hx.z) + System.Math.Abs(hy.z) + System.Math.Abs(hz.z));
            return Shape.Cuboid(Centre(t, centre, s), h);
        }

        // A sphere scaled by the largest axis of the world scale.
        internal static Shape Ball(Transform t, Vector3 centre, float radius)
        {
            Vector3 s = Scale(t);
            float m = System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
            return Shape.Sphere(Centre(t, centre, s), System.Math.Abs(radius) * m);
        }

        // The box around a list of 2D points.
        internal static Shape PointsBox(Transform t, Vector2 offset, Vector2[] points)
        {
            if (points.Length == 0)
            {
                return Flat(Box(t, new Vector3(offset.x, offset.y, 0f), Vector3.zero));
            }
            // Points become their bounding rectangle, so a concave or slanted outline also fills
            // its empty corners, unlike Unity, which collides against the outline itself.
            float minX = points[0].x, maxX = points[0].x, minY = points[0].y, maxY = points[0].y;
            foreach (Vector2 p in points)
            {
                minX = System.Math.Min(minX, p.x);
                maxX = System.Math.Max(maxX, p.x);
                minY = System.Math.Min(minY, p.y);
                maxY = System.Math.Max(maxY, p.y);
            }
            Vector3 centre = new Vector3(offset.x + (minX + maxX) * 0.5f, offset.y + (minY + maxY) * 0.5f, 0f);
            return Flat(Box(t, centre, new Vector3((maxX - minX) * 0.5f, (maxY - minY) * 0.5f, 0f)));
        }

        // A 2D shape: z at 0 and, for boxes, a depth that z never separates.
        internal static Shape Flat(Shape s)
        {
            s.c = new Vector3(s.c.x, s.c.y, 0f);
            if (!s.round)
            {
                s.h = new Vector3(s.h.x, s.h.y, FlatDepth);
            }
            return s;
        }

        // ---- geometry ----

        internal static bool Overlaps(Shape a, Shape b)
        {
            Vector3 n;
            float pen;
            Vector3 point;
            return Touch(a, b, out n, out pen, out point) && pen >= 0f;
        }

        internal static bool Contains(Shape s, Vector2 p)
        {
            float dx = p.x - s.c.x;
            float dy = p.y - s.c.y;
            if (s.round)
            {
                return dx * dx + dy * dy <= s.r * s.r;
            }
            return System.Math.Abs(dx) <= s.h.x && System.Math.Abs(dy) <= s.h.y;
        }

        // The depth of a's overlap with b (negative: the gap) and the normal out of b towards a.
        private static bool Touch(Shape a, Shape b, out Vector3 n, out float pen, out Vector3 point)
        {
            if (a.round && b.round)
            {
                Vector3 d = a.c - b.c;
                float dist = d.magnitude;
                pen = a.r + b.r - dist;
                n = dist > 1e-6f ? d / dist : Vector3.up;
                point = b.c + n * b.r;
                return true;
            }
            if (!a.round && !b.round)
            {
                Vector3 d = a.c - b.c;
                float ox = a.h.x + b.h.x - System.Math.Abs(d.x);
                float oy = a.h.y + b.h.y - System.Math.Abs(d.y);
                float oz = a.h.z + b.h.z - System.Math.Abs(d.z);
                point = new Vector3(Mid(a.c.x, a.h.x, b.c.x, b.h.x), Mid(a.c.y, a.h.y, b.c.y, b.h.y), Mid(a.c.z, a.h.z, b.c.z, b.h.z));
                if (ox < 0f || oy < 0f || oz < 0f)
                {
                    // Apart: the gap is the largest separation along an axis.
                    pen = System.Math.Min(ox, System.Math.Min(oy, oz));
                    n = ox == pen ? new Vector3(Sign(d.x), 0f, 0f) : (oy == pen ? new Vector3(0f, Sign(d.y), 0f) : new Vector3(0f, 0f, Sign(d.z)));
                    return true;
                }
                if (ox <= oy && ox <= oz)
                {
                    pen = ox;
                    n = new Vector3(Sign(d.x), 0f, 0f);
                }
                else if (oy <= oz)
                {
                    pen = oy;
                    n = new Vector3(0f, Sign(d.y), 0f);
                }
                else
                {
                    pen = oz;
                    n = new Vector3(0f, 0f, Sign(d.z));
                }
                return true;
            }
            Shape ball = a.round ? a : b;
            Shape box = a.round ? b : a;
            Vector3 closest = new Vector3(
                Clamp(ball.c.x, box.c.x - box.h.x, box.c.x + box.h.x),
                Clamp(ball.c.y, box.c.y - box.h.y, box.c.y + box.h.y),
                Clamp(ball.c.z, box.c.z - box.h.z, box.c.z + box.h.z));
            Vector3 off = ball.c - closest;
            float len = off.magnitude;
            Vector3 outOfBox;
            if (len > 1e-6f)
            {
                outOfBox = off / len;
                pen = ball.r - len;
                point = closest;
            }
            else
            {
                // The centre is inside the box: leave by the nearest face.
                Vector3 d = ball.c - box.c;
                float fx = box.h.x - System.Math.Abs(d.x);
                float fy = box.h.y - System.Math.Abs(d.y);
                float fz = box.h.z - System.Math.Abs(d.z);
                if (fx <= fy && fx <= fz)
                {
                    outOfBox = new Vector3(Sign(d.x), 0f, 0f);
                    pen = ball.r + fx;
                }
                else if (fy <= fz)
                {
                    outOfBox = new Vector3(0f, Sign(d.y), 0f);
                    pen = ball.r + fy;
                }
                else
                {
                    outOfBox = new Vector3(0f, 0f, Sign(d.z));
                    pen = ball.r + fz;
                }
                point = ball.c;
            }
            n = a.round ? outOfBox : -outOfBox;
            return true;
        }

        // Where a ray (unit direction) first meets a shape, within max.
        internal static bool RayHit(Shape s, Vector3 o, Vector3 d, float max, bool hitFromInside, out float t, out Vector3 n)
        {
            t = 0f;
            n = -d;
            if (s.round)
            {
                Vector3 oc = o - s.c;
                float b = Vector3.Dot(oc, d);
                float cc = Vector3.Dot(oc, oc) - s.r * s.r;
                if (cc <= 0f)
                {
                    return hitFromInside;
                }
                float disc = b * b - cc;
                if (disc < 0f)
                {
                    return false;
                }
                t = -b - (float)System.Math.Sqrt(disc);
                if (t < 0f || t > max)
                {
                    return false;
                }
                n = (o + d * t - s.c).normalized;
                return true;
            }
            float tMin = float.NegativeInfinity;
            float tMax = float.PositiveInfinity;
            int axis = -1;
            float[] oo = { o.x, o.y, o.z };
            float[] dd = { d.x, d.y, d.z };
            float[] cc3 = { s.c.x, s.c.y, s.c.z };
            float[] hh = { s.h.x, s.h.y, s.h.z };
            for (int i = 0; i < 3; i++)
            {
                float lo = cc3[i] - hh[i];
                float hi = cc3[i] + hh[i];
                if (System.Math.Abs(dd[i]) < 1e-9f)
                {
                    if (oo[i] < lo || oo[i] > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - oo[i]) / dd[i];
                float t2 = (hi - oo[i]) / dd[i];
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                if (t1 > tMin)
                {
                    tMin = t1;
                    axis = i;
                }
                if (t2 < tMax)
                {
                    tMax = t2;
                }
                if (tMin > tMax)
                {
                    return false;
                }
            }
            if (tMax < 0f)
            {
                return false;
            }
            if (tMin < 0f || axis < 0)
            {
                return hitFromInside;
            }
            if (tMin > max)
            {
                return false;
            }
            t = tMin;
            float sign = dd[axis] > 0f ? -1f : 1f;
            n = axis == 0 ? new Vector3(sign, 0f, 0f) : (axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign));
            return true;
        }

        private static float Mid(float ca, float ha, float cb, float hb)
        {
            float lo = System.Math.Max(ca - ha, cb - hb);
            float hi = System.Math.Min(ca + ha, cb + hb);
            return (lo + hi) * 0.5f;
        }

        private static float Sign(float v)
        {
            return v < 0f ? -1f : 1f;
        }

        private static float Clamp(float v, float lo, float hi)
        {
            return v < lo ? lo : (v > hi ? hi : v);
        }
    }
}
