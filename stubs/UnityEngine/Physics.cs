// Stand-in for the Unity engine's physics, kept plain: colliders as world bounds (boxes, spheres,
// capsules as boxes), trigger and collision messages from overlaps each step (a trigger pair needs a
// Rigidbody or CharacterController on one side, as in the engine), raycasts and sphere casts against
// solid colliders only (they skip triggers, as with the project setting "Queries Hit Triggers" off),
// a CharacterController that stops on what it meets, and Rigidbody integration with gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, VelocityChange }
    public enum QueryTriggerInteraction { Ignore }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center = Vector3.zero;
        public abstract Bounds bounds { get; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal bool Live => enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy;
        internal virtual bool IsSphere(out Vector3 c, out float r) { c = default; r = 0; return false; }

        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 p = t.TransformPoint(corner);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public override Bounds bounds => WorldBox(transform, center, size);
    }

    /// <summary>Stands in for a mesh: the host gives the mesh's box as center and size.</summary>
    public class MeshCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public override Bounds bounds => WorldBox(transform, center, size);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override bool IsSphere(out Vector3 c, out float r)
        {
            Vector3 s = transform.lossyScale;
            c = transform.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return true;
        }

        public override Bounds bounds
        {
            get { IsSphere(out Vector3 c, out float r); return new Bounds(c, Vector3.one * (2 * r)); }
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal float stepOffset = 0.3f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        public override Bounds bounds =>
            new Bounds(transform.position + center, new Vector3(2 * radius, height, 2 * radius));

        /// <summary>Solid colliders already inside this one; a move does not stop on them, so it can leave them.</summary>
        HashSet<Collider> Overlapping()
        {
            HashSet<Collider> set = new HashSet<Collider>();
            foreach (Collider c in Physics.Solids(this)) if (Physics.Overlap(this, c, 0f)) set.Add(c);
            return set;
        }

        /// <summary>Moves by motion, stopping on solid colliders it meets; standing on one sets Below.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Transform t = transform;
            Vector3 start = t.position;
            CollisionFlags flags = CollisionFlags.None;
            List<Collider> hits = new List<Collider>();

            HashSet<Collider> inside = Overlapping();
            Vector3 side = new Vector3(motion.x, 0, motion.z);
            t.position = start + side;
            foreach (Collider c in Physics.Solids(this))
            {
                Bounds me = bounds, b = c.bounds;
                if (inside.Contains(c) || !Physics.Overlap(this, c, 0f)) continue;
                float feet = me.min.y;
                if (b.max.y <= feet + stepOffset)
                    t.position += new Vector3(0, b.max.y - feet + 0.001f, 0);
                else
                {
                    // A blocked move stops at the contact, as the engine's controller does.
                    float back = -1f;
                    if (motion.x != 0) back = Math.Max(back, (motion.x > 0 ? b.min.x - me.max.x : b.max.x - me.min.x) / motion.x);
                    if (motion.z != 0) back = Math.Max(back, (motion.z > 0 ? b.min.z - me.max.z : b.max.z - me.min.z) / motion.z);
                    // Both horizontal components are cut back by the same factor, so a diagonal
                    // move into a wall stops short instead of sliding along it, unlike Unity's
                    // controller, which slides along the wall.
                    t.position += side * Math.Max(-1f, back - 0.001f / side.magnitude);
                    flags |= CollisionFlags.Sides;
                }
                hits.Add(c);
            }

            inside = Overlapping();
            t.position += new Vector3(0, motion.y, 0);
            foreach (Collider c in Physics.Solids(this))
            {
                if (inside.Contains(c) || !Physics.Overlap(this, c, 0f)) continue;
                Bounds me = bounds, b = c.bounds;
                if (motion.y <= 0)
                {
                    t.position += new Vector3(0, b.max.y - me.min.y + 0.001f, 0);
                    flags |= CollisionFlags.Below;
                    hits.Add(c);
                }
                else
                {
                    t.position -= new Vector3(0, me.max.y - b.min.y + 0.001f, 0);
                    flags |= CollisionFlags.Above;
                    hits.Add(c);
                }
            }

            isGrounded = (flags & CollisionFlags.Below) != 0;
            velocity = Time.deltaTime > 0 ? (t.position - start) / Time.deltaTime : Vector3.zero;
            foreach (Collider c in hits)
            {
                // The point is the centre of the other collider's bounds, not the contact point
                // Unity reports, and no normal, moveDirection or moveLength is given.
                ControllerColliderHit hit = new ControllerColliderHit { collider = c, point = c.bounds.center };
                Host.SendMessage(gameObject, "OnControllerColliderHit", hit);
            }
            return flags;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;

        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);

        /// <summary>
        /// The position is ignored: the force changes velocity only and adds no torque, while
        /// Unity's AddForceAtPosition also turns the body when the point is off its centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);

        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            transform.position += velocity * dt;
            foreach (Collider own in GetComponents<Collider>())
            {
                if (own.isTrigger || !own.Live) continue;
                foreach (Collider c in Physics.Solids(own))
                {
                    if (c.attachedRigidbody == this || !Physics.Overlap(own, c, 0f)) continue;
                    Bounds a = own.bounds, b = c.bounds;
                    float[] push = { b.max.x - a.min.x, a.max.x - b.min.x, b.max.y - a.min.y, a.max.y - b.min.y, b.max.z - a.min.z, a.max.z - b.min.z };
                    int k = 0;
                    for (int i = 1; i < 6; i++) if (push[i] < push[k]) k = i;
                    Vector3 dir = k switch { 0 => Vector3.right, 1 => Vector3.left, 2 => Vector3.up, 3 => Vector3.down, 4 => Vector3.forward, _ => Vector3.back };
                    transform.position += dir * push[k];
                    float into = Vector3.Dot(velocity, dir);
                    if (into < 0) velocity -= dir * into;
                }
            }
        }
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform => collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
        public Transform transform => collider == null ? null : collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int AllLayers = -1;
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> collisionPairs = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            ignored.Clear();
            triggerPairs.Clear();
            collisionPairs.Clear();
        }

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        internal static List<Collider> Live()
        {
            List<Collider> list = new List<Collider>();
            foreach (Component c in Host.AllComponents())
                if (c is Collider col && col.enabled) list.Add(col);
            return list;
        }

        /// <summary>Solid colliders that can stop the given one.</summary>
        internal static IEnumerable<Collider> Solids(Collider self)
        {
            foreach (Collider c in Live())
                if (!c.isTrigger && c != self && c.gameObject != self.gameObject && !ignored.Contains((self, c))) yield return c;
        }

        internal static bool Overlap(Collider a, Collider b, float margin)
        {
            bool sa = a.IsSphere(out Vector3 ca, out float ra), sb = b.IsSphere(out Vector3 cb, out float rb);
            if (sa && sb) return (ca - cb).magnitude < ra + rb + margin;
            if (sa || sb)
            {
                Vector3 c = sa ? ca : cb;
                float r = sa ? ra : rb;
                Bounds box = sa ? b.bounds : a.bounds;
                Vector3 closest = Vector3.Max(box.min, Vector3.Min(box.max, c));
                return (closest - c).magnitude < r + margin;
            }
            Bounds x = a.bounds, y = b.bounds;
            return x.min.x < y.max.x + margin && x.max.x > y.min.x - margin && x.min.y < y.max.y + margin &&
                   x.max.y > y.min.y - margin && x.min.z < y.max.z + margin && x.max.z > y.min.z - margin;
        }

        internal static void Step(float dt)
        {
            foreach (Component c in Host.AllComponents())
                if (c is Rigidbody rb) rb.Integrate(dt);

            List<Collider> all = Live();
            HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();
            HashSet<(Collider, Collider)> collisions = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || ignored.Contains((a, b))) continue;
                    // The collision branch pairs two solids when either has a Rigidbody, kinematic
                    // or not. Unity sends collision messages only when at least one side has a
                    // non-kinematic Rigidbody.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if ((Moves(a) || Moves(b)) && Overlap(a, b, 0f)) triggers.Add((a, b));
                    }
                    else if ((a.attachedRigidbody != null || b.attachedRigidbody != null) && a.attachedRigidbody != b.attachedRigidbody && Overlap(a, b, 0.02f))
                        collisions.Add((a, b));
                }
            }

            foreach ((Collider a, Collider b) in triggers)
            {
                string message = triggerPairs.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(a, message, b);
                Send(b, message, a);
            }
            foreach ((Collider a, Collider b) in triggerPairs)
            {
                if (triggers.Contains((a, b)) || !a.Live || !b.Live) continue;
                Send(a, "OnTriggerExit", b);
                Send(b, "OnTriggerExit", a);
            }
            foreach ((Collider a, Collider b) in collisions)
            {
                string message = collisionPairs.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                Send(a, message, new Collision { collider = b });
                Send(b, message, new Collision { collider = a });
            }
            // No OnCollisionExit is sent for pairs that stop touching, unlike Unity; the old set
            // is simply replaced.
            triggerPairs = triggers;
            collisionPairs = collisions;
        }

        /// <summary>As in the engine, a trigger pair needs a Rigidbody or a CharacterController on one side.</summary>
        static bool Moves(Collider c) => c is CharacterController || c.attachedRigidbody != null;

        static void Send(Collider to, string message, object arg)
        {
            if (to.destroyed) return;
            Host.SendMessage(to.gameObject, message, arg);
            Rigidbody rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject) Host.SendMessage(rb.gameObject, message, arg);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) =>
            Cast(origin, direction, 0f, out hit, maxDistance);

        /// <summary>
        /// layerMask and queryTriggerInteraction are ignored: layers are not modelled and triggers
        /// are always skipped, whereas Unity filters by the mask and can include triggers.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance,
            int layerMask, QueryTriggerInteraction queryTriggerInteraction) => Cast(origin, direction, radius, out hit, maxDistance);

        /// <summary>Nearest solid collider along the ray, its bounds grown by radius; colliders holding the origin are passed.</summary>
        static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Live())
            {
                if (c.isTrigger) continue;
                float t;
                Vector3 normal;
                if (c.IsSphere(out Vector3 sc, out float sr))
                {
                    float r = sr + radius;
                    Vector3 oc = origin - sc;
                    if (oc.magnitude <= r) continue;
                    float bq = Vector3.Dot(oc, d), cq = oc.sqrMagnitude - r * r, disc = bq * bq - cq;
                    if (disc < 0) continue;
                    t = -bq - (float)Math.Sqrt(disc);
                    if (t < 0) continue;
                    normal = (origin + d * t - sc).normalized;
                }
                else
                {
                    Bounds b = c.bounds;
                    b.extents += Vector3.one * radius;
                    if (b.Contains(origin) || !RayBox(origin, d, b, out t, out normal)) continue;
                }
                if (t <= best)
                {
                    best = t;
                    found = true;
                    hit = new RaycastHit { point = origin + d * t, normal = normal, collider = c };
                }
            }
            return found;
        }

        static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float tHit, out Vector3 normal)
        {
            float tMin = 0f, tMax = float.PositiveInfinity;
            normal = Vector3.zero;
            tHit = 0;
            for (int i = 0; i < 3; i++)
            {
                float lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo || o[i] > hi) return false;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                float sign = -1f;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; sign = 1f; }
                if (t1 > tMin)
                {
                    tMin = t1;
                    normal = Vector3.zero;
                    normal[i] = sign;
                }
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            tHit = tMin;
            return true;
        }
    }
}
