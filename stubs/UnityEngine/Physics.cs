// Stand-in for the Unity engine, written here: plain 2D physics with boxes only, and 3D trigger
// boxes for OnTriggerEnter. Bodies fall, move by their velocity, stand on and stop at colliders,
// lose sideways speed to friction where they rest, and the trigger and collision messages are
// sent as contacts begin and end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public float mass = 1;
        public float inertia = 1;
        public bool isKinematic;
        Vector2? movePosition;
        Vector2 force;
        float torque;

        /// <summary>The centre of the colliders on the body's object, by their area; its origin without one.</summary>
        public Vector2 worldCenterOfMass
        {
            get
            {
                Vector2 sum = Vector2.zero;
                float area = 0;
                foreach (var c in gameObject.GetComponents<Collider2D>())
                {
                    var b = c.bounds;
                    sum += (Vector2)b.center * (b.size.x * b.size.y);
                    area += b.size.x * b.size.y;
                }
                return area > 0 ? sum / area : (Vector2)transform.position;
            }
        }

        public Vector2 GetPointVelocity(Vector2 point)
        {
            var r = point - worldCenterOfMass;
            float w = angularVelocity * (float)Math.PI / 180f;
            return velocity + new Vector2(-w * r.y, w * r.x);
        }

        /// <summary>An impulse changes the velocity at once; a force is applied in the next step.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
        }

        public void AddTorque(float torque) { this.torque += torque; }

        public void MovePosition(Vector2 position) { movePosition = position; }

        internal void Integrate(float dt)
        {
            if (movePosition.HasValue)
            {
                transform.position = new Vector3(movePosition.Value.x, movePosition.Value.y, transform.position.z);
                movePosition = null;
            }
            if (isKinematic) return;
            velocity += force / mass * dt;
            angularVelocity += torque / (inertia > 0 ? inertia : 1) * dt;
            force = Vector2.zero;
            torque = 0;
            // Gravity is a fixed -9.81 on y here; Unity takes it from Physics2D.gravity, which has
            // the same default but can be changed.
            velocity.y += -9.81f * gravityScale * dt;
            transform.position += (Vector3)(velocity * dt);
            transform.Rotate(0, 0, angularVelocity * dt);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }

        internal Rigidbody2D attachedBody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get
            {
                var scale = transform.LossyScale;
                // The box is scaled but not rotated, so a rotated object keeps an unrotated box,
                // while Unity's bounds enclose the rotated shape.
                return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0));
            }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        public override Bounds bounds
        {
            get
            {
                var scale = transform.LossyScale;
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), size.z));
            }
        }
    }

    public struct LayerMask
    {
        int mask;

        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static readonly HashSet<Tuple<Component, Component>> triggers = new HashSet<Tuple<Component, Component>>();
        static readonly HashSet<Tuple<Component, Component>> collisions = new HashSet<Tuple<Component, Component>>();
        static readonly HashSet<Tuple<Component, Component>> triggers3D = new HashSet<Tuple<Component, Component>>();

        static bool Live(Behaviour c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        /// <summary>The first enabled collider on a layer in the mask that the segment crosses or starts in.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float enter;
                if (SegmentEnters(start, end, c.bounds, out enter) && enter < best)
                {
                    best = enter;
                    hit = new RaycastHit2D { collider = c };
                }
            }
            return hit;
        }

        static bool SegmentEnters(Vector2 a, Vector2 b, Bounds box, out float enter)
        {
            float t0 = 0, t1 = 1;
            enter = 0;
            float[] from = { a.x, a.y }, delta = { b.x - a.x, b.y - a.y }, min = { box.min.x, box.min.y }, max = { box.max.x, box.max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(delta[i]) < 1e-9f)
                {
                    if (from[i] < min[i] || from[i] > max[i]) return false;
                    continue;
                }
                float u = (min[i] - from[i]) / delta[i], v = (max[i] - from[i]) / delta[i];
                t0 = Math.Max(t0, Math.Min(u, v));
                t1 = Math.Min(t1, Math.Max(u, v));
                if (t0 > t1) return false;
            }
            enter = t0;
            return true;
        }

        static void Overlap(Bounds a, Bounds b, out float x, out float y)
        {
            x = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            y = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
        }

        internal static void Reset() { triggers.Clear(); collisions.Clear(); triggers3D.Clear(); }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>()) body.Integrate(dt);

            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!Live(a) || !Live(b)) continue;
                    Rigidbody2D ra = a.attachedBody, rb = b.attachedBody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    var key = Tuple.Create<Component, Component>(a, b);
                    float x, y;
                    Overlap(a.bounds, b.bounds, out x, out y);
                    if (a.isTrigger || b.isTrigger)
                    {
                        bool inside = x > 0 && y > 0;
                        // Only enter and exit are sent; Unity also sends OnTriggerStay2D every
                        // step while the pair overlaps.
                        if (inside && triggers.Add(key)) { Host.SendToObject(a, "OnTriggerEnter2D", b); Host.SendToObject(b, "OnTriggerEnter2D", a); }
                        else if (!inside && triggers.Remove(key)) { Host.SendToObject(a, "OnTriggerExit2D", b); Host.SendToObject(b, "OnTriggerExit2D", a); }
                        continue;
                    }
                    bool touching = collisions.Contains(key) ? x >= -0.02f && y >= -0.02f : x > 0 && y > 0;
                    // A contact that ends is only dropped from the set, with no OnCollisionExit2D
                    // as Unity sends; no OnCollisionStay2D is sent either.
                    if (!touching) { collisions.Remove(key); continue; }
                    if (collisions.Add(key))
                    {
                        Vector2 va = ra == null ? Vector2.zero : ra.velocity, vb = rb == null ? Vector2.zero : rb.velocity;
                        Host.SendToObject(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, relativeVelocity = va - vb });
                        Host.SendToObject(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, relativeVelocity = vb - va });
                    }
                    if (x > 0 && y > 0)
                    {
                        if (ra != null && !ra.isKinematic) PushOut(ra, a.bounds, b.bounds, x, y);
                        else if (rb != null && !rb.isKinematic) PushOut(rb, b.bounds, a.bounds, x, y);
                    }
                }
            triggers.RemoveWhere(k => !Live((Behaviour)k.Item1) || !Live((Behaviour)k.Item2));
            collisions.RemoveWhere(k => !Live((Behaviour)k.Item1) || !Live((Behaviour)k.Item2));

            var colliders3D = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
            for (int i = 0; i < colliders3D.Count; i++)
                for (int j = i + 1; j < colliders3D.Count; j++)
                {
                    Collider a = colliders3D[i], b = colliders3D[j];
                    // Only x and y overlap is checked, so z is ignored, and neither object needs a
                    // Rigidbody, while Unity tests in 3D and sends trigger messages only when one
                    // of the two has a Rigidbody.
                    if (!Live(a) || !Live(b) || !(a.isTrigger || b.isTrigger)) continue;
                    float x, y;
                    Overlap(a.bounds, b.bounds, out x, out y);
                    var key = Tuple.Create<Component, Component>(a, b);
                    // Leaving a 3D trigger only removes the pair, with no OnTriggerExit as Unity
                    // sends.
                    if (x > 0 && y > 0 && triggers3D.Add(key)) { Host.SendToObject(a, "OnTriggerEnter", b); Host.SendToObject(b, "OnTriggerEnter", a); }
                    else if (!(x > 0 && y > 0)) triggers3D.Remove(key);
                }
        }

        /// <summary>Moves the body out of the other collider along the shallower axis.</summary>
        static void PushOut(Rigidbody2D body, Bounds mine, Bounds other, float x, float y)
        {
            var p = body.transform.position;
            if (y <= x)
            {
                float dir = mine.center.y >= other.center.y ? 1 : -1;
                p.y += y * dir;
                if (body.velocity.y * dir < 0) body.velocity.y = 0;
                if (dir > 0)
                {
                    // Resting on the collider: friction of the default material (0.4) slows it sideways.
                    float slow = 0.4f * 9.81f * body.gravityScale * Time.fixedDeltaTime;
                    body.velocity.x = Math.Sign(body.velocity.x) * Math.Max(0, Math.Abs(body.velocity.x) - slow);
                }
            }
            else
            {
                float dir = mine.center.x >= other.center.x ? 1 : -1;
                p.x += x * dir;
                if (body.velocity.x * dir < 0) body.velocity.x = 0;
            }
            body.transform.position = p;
        }
    }
}
