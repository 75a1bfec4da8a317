// Stand-in for Unity 4: plain physics. Colliders are boxes in the world for queries; rays, rigidbodies that fall and land,
// and the CharacterController that moves and lands.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        protected virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        protected virtual Vector3 LocalSize { get { return Vector3.one; } }
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                for (Transform p = transform.parent; p != null; p = p.parent) s = Vector3.Scale(s, p.localScale);
                Vector3 size = Vector3.Scale(LocalSize, s);
                // The size keeps the local axes and ignores rotation, while Unity's bounds are the
                // world box around the rotated collider.
                return new Bounds(transform.TransformPoint(LocalCenter), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        protected override Vector3 LocalCenter { get { return center; } }
        protected override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        protected override Vector3 LocalCenter { get { return center; } }
        /// <summary>
        /// A sphere acts as its enclosing box for landing and raycasts, unlike Unity's true sphere.
        /// </summary>
        protected override Vector3 LocalSize { get { return Vector3.one * radius * 2; } }
    }

    public class CharacterController : Collider
    {
        public float slopeLimit = 45, height = 2, radius = 0.5f;
        public Vector3 center;
        public bool isGrounded;
        protected override Vector3 LocalCenter { get { return center; } }
        protected override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position;
            // Unlike Unity, the horizontal move passes through colliders and slopeLimit is unused.
            // Only the downward part checks for ground, so Sides and Above are never returned.
            transform.position = new Vector3(p.x + motion.x, p.y, p.z + motion.z);
            float ground;
            if (motion.y <= 0 && Physics.Ground(this, -motion.y, out ground))
            {
                transform.position = transform.position + new Vector3(0, ground, 0);
                isGrounded = true;
                return CollisionFlags.Below;
            }
            transform.position = transform.position + new Vector3(0, motion.y, 0);
            isGrounded = false;
            return CollisionFlags.None;
        }
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            float dt = Time.deltaTime;
            switch (mode)
            {
                case ForceMode.Force: velocity = velocity + force * (dt / mass); break;
                case ForceMode.Acceleration: velocity = velocity + force * dt; break;
                case ForceMode.Impulse: velocity = velocity + force / mass; break;
                default: velocity = velocity + force; break;
            }
        }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            // Force and Impulse ignore the inertia tensor that Unity divides torque by.
            angularVelocity = angularVelocity + (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? torque : torque * Time.deltaTime);
        }
        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        /// <summary>
        /// Sets the position at once, while Unity moves the body there during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }

        /// <summary>
        /// Unlike Unity, a body only lands on what lies below it. It passes sideways through
        /// colliders, nothing pushes back, and no collision messages are sent.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity = velocity + Physics.gravity * dt;
            Vector3 move = velocity * dt;
            transform.position = transform.position + new Vector3(move.x, 0, move.z);
            float ground;
            Collider own = GetComponent<Collider>();
            if (move.y <= 0 && own != null && Physics.Ground(own, -move.y, out ground))
            {
                transform.position = transform.position + new Vector3(0, ground, 0);
                velocity = new Vector3(velocity.x, 0, velocity.z);
            }
            else transform.position = transform.position + new Vector3(0, move.y, 0);
            if (angularVelocity.magnitude > 0) transform.rotation = Quaternion.Euler(angularVelocity * (dt * Mathf.Rad2Deg)) * transform.rotation;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.rigidbody; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~(1 << 2);

        internal static void Step(float dt)
        {
            foreach (GameObject go in Scene.Active())
            {
                Rigidbody r = go.GetComponent<Rigidbody>();
                if (r != null) r.Step(dt);
            }
        }

        // How far the collider can go down (up to fall) before it stands on another collider; false when nothing is within that.
        internal static bool Ground(Collider own, float fall, out float delta)
        {
            Bounds b = own.bounds;
            RaycastHit hit;
            delta = 0;
            Vector3 foot = new Vector3(b.center.x, b.min.y, b.center.z);
            if (!Cast(b.center, -Vector3.up, b.extents.y + fall, DefaultRaycastLayers, out hit, own)) return false;
            delta = hit.point.y - foot.y;
            return true;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(origin, direction, distance, layerMask, out hitInfo, null);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            return Cast(origin, direction, distance, DefaultRaycastLayers, out hitInfo, null);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Cast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo, null);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Cast(ray.origin, ray.direction, distance, DefaultRaycastLayers, out hitInfo, null);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            return Cast(start, end - start, (end - start).magnitude, layerMask, out hitInfo, null);
        }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Linecast(start, end, out hitInfo, DefaultRaycastLayers); }
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { RaycastHit h; return Linecast(start, end, out h, layerMask); }
        public static bool Linecast(Vector3 start, Vector3 end) { RaycastHit h; return Linecast(start, end, out h, DefaultRaycastLayers); }

        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hit, Collider ignore)
        {
            hit = default(RaycastHit);
            Vector3 dir = direction.normalized;
            if (dir.magnitude < 1e-5f) return false;
            float best = float.PositiveInfinity;
            foreach (GameObject go in Scene.Active())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.components)
                {
                    Collider col = c as Collider;
                    // Triggers are always skipped, while Unity 4 raycasts hit triggers by default.
                    // Each collider is tested as its axis-aligned bounds, not its true shape.
                    if (col == null || !col.enabled || col == ignore || col.isTrigger) continue;
                    float t; Vector3 n;
                    if (Slab(col.bounds, origin, dir, out t, out n) && t <= maxDistance && t < best)
                    {
                        best = t;
                        hit.collider = col; hit.distance = t; hit.point = origin + dir * t; hit.normal = n;
                    }
                }
            }
            return hit.collider != null;
        }

        // Segment against an axis-aligned box: the entry distance and face; a ray starting inside the box does not hit it.
        static bool Slab(Bounds b, Vector3 o, Vector3 d, out float tEnter, out Vector3 normal)
        {
            tEnter = 0; normal = Vector3.zero;
            if (b.Contains(o)) return false;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { b.min.x, b.min.y, b.min.z }, maxs = { b.max.x, b.max.y, b.max.z };
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f) { if (os[i] < mins[i] || os[i] > maxs[i]) return false; continue; }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0) return false;
            tEnter = tmin;
            float sign = ds[axis] > 0 ? -1 : 1;
            normal = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
            return true;
        }
    }
}
