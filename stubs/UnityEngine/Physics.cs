// A stand-in for Unity's physics (Rigidbody, colliders, HingeJoint, Physics), not the real engine:
// written from the calls the game makes, with plain rules instead of PhysX. Bodies fall, take
// forces and drag, rest on top of box colliders; overlapping colliders raise the collision and
// trigger messages; a hinge joint breaks when holding its bodies together would pass breakForce.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only Force and Impulse exist here; Unity also has Acceleration and VelocityChange.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1 }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2, FreezePositionZ = 8,
    }

    public enum CollisionDetectionMode { ContinuousDynamic }

    public sealed class Rigidbody : Component
    {
        internal Vector3 force;

        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        /// <summary>
        /// Stored only; nothing in the step reads it, whereas in Unity it turns on continuous
        /// collision detection for fast bodies.
        /// </summary>
        public CollisionDetectionMode collisionDetectionMode { get; set; }

        internal float SafeMass => mass > 1e-7f ? mass : 1e-7f;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z), ForceMode.Force);

        // Kinematic bodies take no force, as in Unity.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: this.force += force; break;
                case ForceMode.Impulse: velocity += force / SafeMass; break;
            }
        }

        // Pushes away from the explosion (moved down by upwardsModifier), fading to nothing at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 centre = go != null ? go.transform.position : new Vector3(0f, 0f, 0f);
            float distance = (centre - explosionPosition).magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float fade = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 dir = (centre - (explosionPosition - new Vector3(0f, upwardsModifier, 0f))).Unit();
            AddForce(dir * (explosionForce * fade), mode);
        }
    }

    public abstract class Collider : Component
    {
        // World shape, refreshed by Refresh(): a bounding sphere and an axis-aligned box.
        internal Vector3 centre, min, max;
        internal float radius0;
        internal Rigidbody attached;

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal abstract bool IsBox { get; }

        internal abstract void Refresh();

        internal void SetSphere(Vector3 localCentre, float localRadius)
        {
            Transform t = go.transform;
            centre = t.TransformPoint(localCentre);
            radius0 = localRadius * t.lossyScale.MaxAbs();
            var r = new Vector3(radius0, radius0, radius0);
            min = centre - r;
            max = centre + r;
        }

        internal bool Live => !destroyed && enabled && go != null && !go.destroyed && go.inScene && go.activeInHierarchy;

        internal float Bottom => min.y;
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override bool IsBox => false;
        internal override void Refresh() => SetSphere(center, radius);
    }

    // Treated as a sphere of radius max(radius, height / 2).
    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override bool IsBox => false;
        internal override void Refresh() => SetSphere(center, MathF.Max(radius, height / 2f));
    }

    // Treated as an axis-aligned box of size x scale around its world centre.
    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override bool IsBox => true;

        internal override void Refresh()
        {
            Transform t = go.transform;
            centre = t.TransformPoint(center);
            Vector3 s = Vector3.Mul(size, t.lossyScale) / 2f;
            var half = new Vector3(MathF.Abs(s.x), MathF.Abs(s.y), MathF.Abs(s.z));
            min = centre - half;
            max = centre + half;
            radius0 = half.magnitude;
        }
    }

    public sealed class Collision
    {
        internal Collision(Rigidbody body, GameObject obj) { rigidbody = body; gameObject = obj; }

        public Rigidbody rigidbody { get; }
        public GameObject gameObject { get; }
    }

    public sealed class HingeJoint : Component
    {
        public Vector3 axis { get; set; } = new Vector3(1f, 0f, 0f);
        public Rigidbody connectedBody { get; set; }
        public Vector3 connectedAnchor { get; set; }
        public float breakForce { get; set; } = float.PositiveInfinity;
    }

    public struct Ray
    {
        Vector3 dir;

        internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.Unit(); }

        public Vector3 origin { get; set; }
        public Vector3 direction { get => dir; set => dir = value.Unit(); }
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Only the collider is set; Unity's RaycastHit also gives the point, normal and distance
        /// of the hit.
        /// </summary>
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        internal const float GroundFriction = 1.5f;
        const float ContactOffset = 0.01f; // shapes this close count as touching
        const float RestSnap = 0.25f;      // a body this close under a box top (now or in the last step) is put back on it
        static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);

        static readonly HashSet<long> ignored = new HashSet<long>();
        static Dictionary<long, (Collider a, Collider b, bool trigger)> contacts = new Dictionary<long, (Collider, Collider, bool)>();

        static long Key(Collider a, Collider b) =>
            a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            ignored.Add(Key(collider1, collider2));
        }

        // The nearest collider that the ray enters (a ray starting inside a collider does not hit it).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            foreach (Collider c in Scene.colliders)
            {
                if (!c.Live) continue;
                c.Refresh();
                float t = c.IsBox ? RayBox(ray, c.min, c.max) : RaySphere(ray, c.centre, c.radius0);
                if (t >= 0f && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var found = new List<Collider>();
            foreach (Collider c in Scene.colliders)
            {
                if (!c.Live) continue;
                c.Refresh();
                float limit = c.IsBox ? radius : radius + c.radius0;
                Vector3 d = c.IsBox ? position - Closest(position, c.min, c.max) : position - c.centre;
                if (Vector3.Dot(d, d) <= limit * limit) found.Add(c);
            }
            return found.ToArray();
        }

        static float RaySphere(Ray ray, Vector3 centre, float r)
        {
            Vector3 m = ray.origin - centre;
            float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - r * r;
            if (c <= 0f) return -1f; // inside
            float disc = b * b - c;
            if (b > 0f || disc < 0f) return -1f;
            return -b - MathF.Sqrt(disc);
        }

        static float RayBox(Ray ray, Vector3 min, Vector3 max)
        {
            float tmin = 0f, tmax = float.PositiveInfinity;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(min, i), hi = Axis(max, i);
                if (o < lo || o > hi) inside = false;
                if (MathF.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi) return -1f;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = MathF.Max(tmin, t1);
                tmax = MathF.Min(tmax, t2);
                if (tmin > tmax) return -1f;
            }
            return inside ? -1f : tmin;
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        static Vector3 Closest(Vector3 p, Vector3 min, Vector3 max) => new Vector3(
            MathF.Min(MathF.Max(p.x, min.x), max.x), MathF.Min(MathF.Max(p.y, min.y), max.y), MathF.Min(MathF.Max(p.z, min.z), max.z));

        static bool Touch(Collider a, Collider b)
        {
            if (a.IsBox && b.IsBox)
                return a.min.x <= b.max.x + ContactOffset && b.min.x <= a.max.x + ContactOffset
                    && a.min.y <= b.max.y + ContactOffset && b.min.y <= a.max.y + ContactOffset
                    && a.min.z <= b.max.z + ContactOffset && b.min.z <= a.max.z + ContactOffset;
            if (a.IsBox) (a, b) = (b, a);
            float limit = (b.IsBox ? a.radius0 : a.radius0 + b.radius0) + ContactOffset;
            Vector3 d = b.IsBox ? a.centre - Closest(a.centre, b.min, b.max) : a.centre - b.centre;
            return Vector3.Dot(d, d) <= limit * limit;
        }

        static Rigidbody AttachedBody(GameObject g)
        {
            for (Transform t = g.transform; t != null; t = t.parentT)
            {
                Rigidbody body = t.go.Own<Rigidbody>();
                if (body != null) return body;
            }
            return null;
        }

        internal static void Reset()
        {
            ignored.Clear();
            contacts.Clear();
        }

        // One step: move the bodies, break joints, then raise the overlap messages.
        internal static void Step(float dt)
        {
            var live = new List<Collider>();
            var solids = new List<BoxCollider>();
            foreach (Collider c in Scene.colliders)
            {
                if (!c.Live) continue;
                c.Refresh();
                live.Add(c);
                if (c is BoxCollider box && !c.isTrigger) solids.Add(box);
            }

            foreach (Rigidbody body in Scene.bodies)
            {
                if (!body.destroyed && !body.isKinematic && body.go.activeInHierarchy) Move(body, dt, solids);
                body.force = new Vector3(0f, 0f, 0f);
            }

            BreakJoints(dt);

            // Pairs: sweep along x, then a bounding-sphere reject, then the shapes.
            foreach (Collider c in live)
            {
                if (!c.Live) continue;
                c.Refresh();
                c.attached = AttachedBody(c.go);
            }
            live.RemoveAll(c => !c.Live);
            live.Sort((p, q) => p.min.x != q.min.x ? p.min.x.CompareTo(q.min.x) : p.id.CompareTo(q.id));
            var now = new Dictionary<long, (Collider a, Collider b, bool trigger)>();
            for (int i = 0; i < live.Count; i++)
            {
                Collider a = live[i];
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider b = live[j];
                    if (b.min.x > a.max.x + ContactOffset) break;
                    // Unity raises collision (not trigger) messages only when at least one side
                    // has a non-kinematic body; here any attached body, kinematic or not, is
                    // enough for a pair to count.
                    if (a.go == b.go || (a.attached == null && b.attached == null) || a.attached == b.attached) continue;
                    Vector3 d = a.centre - b.centre;
                    float reach = a.radius0 + b.radius0 + ContactOffset;
                    if (Vector3.Dot(d, d) > reach * reach) continue;
                    long key = Key(a, b);
                    if (ignored.Contains(key) || !Touch(a, b)) continue;
                    now[key] = contacts.TryGetValue(key, out var old) ? old : (a, b, a.isTrigger || b.isTrigger);
                }
            }

            var before = contacts;
            contacts = now;
            foreach (var (key, pair) in before)
                if (!now.ContainsKey(key) && pair.a.Live && pair.b.Live) Raise(pair, false);
            foreach (var (key, pair) in now)
                if (!before.ContainsKey(key)) Raise(pair, true);
        }

        static void Move(Rigidbody body, float dt, List<BoxCollider> solids)
        {
            Transform t = body.go.transform;
            Collider own = null;
            foreach (Component c in body.go.components)
                if (c is Collider col && col.enabled && !col.isTrigger && !col.destroyed) { own = col; break; }
            float lastBottom = 0f;
            if (own != null) { own.Refresh(); lastBottom = own.Bottom; }

            Vector3 v = body.velocity + (Gravity + body.force / body.SafeMass) * dt;
            v *= 1f / (1f + body.drag * dt);
            RigidbodyConstraints k = body.constraints;
            if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((k & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            Vector3 pos = t.position + v * dt;
            t.position = pos;

            if (own != null)
            {
                own.Refresh();
                float bottom = own.Bottom, top = float.NegativeInfinity;
                Vector3 c = own.centre;
                foreach (BoxCollider box in solids)
                {
                    if (box.go == body.go || box.destroyed || ignored.Contains(Key(own, box))) continue;
                    if (c.x < box.min.x || c.x > box.max.x || c.z < box.min.z || c.z > box.max.z) continue;
                    float boxTop = box.max.y;
                    if (bottom < boxTop && (lastBottom >= boxTop - RestSnap || boxTop - bottom <= RestSnap) && boxTop > top) top = boxTop;
                }
                if (top > float.NegativeInfinity)
                {
                    pos.y += top - bottom;
                    t.position = pos;
                    if (v.y < 0f) v.y = 0f;
                    // Unity takes friction from the colliders' physic materials; here a fixed
                    // factor damps sideways speed on each step a body rests on a box, for example
                    // dt 0.02 gives 1 / 1.03, about 0.971.
                    float friction = 1f / (1f + GroundFriction * dt);
                    v.x *= friction;
                    v.z *= friction;
                }
            }
            body.velocity = v;
        }

        static void BreakJoints(float dt)
        {
            if (dt <= 0f) return;
            // Unlike a Unity hinge, the joint holds nothing: it never pulls the bodies together or
            // limits their rotation, and this loop only decides when it breaks.
            foreach (HingeJoint joint in Scene.joints.ToArray())
            {
                Rigidbody other = joint.connectedBody;
                if (joint.destroyed || other is null || other.destroyed || !joint.go.activeInHierarchy) continue;
                Rigidbody own = joint.go.Own<Rigidbody>();
                Vector3 vOwn = own != null ? own.velocity : new Vector3(0f, 0f, 0f);
                // An estimate instead of a solver's constraint force: relative speed times the own
                // body's mass (1 without one) over dt, for example speeds 2 apart, mass 1 and dt
                // 0.02 give 100, which breaks a joint with breakForce 50.
                float force = (vOwn - other.velocity).magnitude * (own != null ? own.mass : 1f) / dt;
                if (force > joint.breakForce)
                {
                    // The argument is the joint's breakForce setting, not the force just computed;
                    // Unity passes the force that broke the joint.
                    Scene.Send(joint.go, "OnJointBreak", joint.breakForce);
                    Scene.RemoveComponent(joint);
                }
            }
        }

        // Each side hears about the other one, on its own object and on its body's object.
        static void Raise((Collider a, Collider b, bool trigger) pair, bool enter)
        {
            Tell(pair.a, pair.b, pair.trigger, enter);
            Tell(pair.b, pair.a, pair.trigger, enter);
        }

        static void Tell(Collider self, Collider other, bool trigger, bool enter)
        {
            string message = trigger ? (enter ? "OnTriggerEnter" : "OnTriggerExit") : (enter ? "OnCollisionEnter" : "OnCollisionExit");
            Rigidbody otherBody = other.attached;
            object arg = trigger ? other : new Collision(otherBody, otherBody != null ? otherBody.go : other.go);
            Scene.Send(self.go, message, arg);
            Rigidbody selfBody = self.attached;
            if (selfBody != null && selfBody.go != self.go) Scene.Send(selfBody.go, message, arg);
        }
    }
}
