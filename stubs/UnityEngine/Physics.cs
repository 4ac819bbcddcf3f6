// Stand-in for the engine's plain 2D physics: bodies moved by velocity and gravity, box and circle
// colliders overlap-tested for trigger/collision messages, and ray, box and circle casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum ForceMode2D
    {
        /// <summary>
        /// Only Force exists here; Unity also offers Impulse.
        /// </summary>
        Force
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        [NonSerialized] internal Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force) => force += f;

        /// <summary>Linear part only: no torque is simulated.</summary>
        public void AddForceAtPosition(Vector2 f, Vector2 position, ForceMode2D mode = ForceMode2D.Force) => AddForce(f, mode);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal virtual Physics2D.Shape Shape(Vector2 grow) => default;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Physics2D.Shape Shape(Vector2 grow)
        {
            Matrix4x4 m = transform.localToWorldMatrix;
            var s = new Physics2D.Shape { min = new Vector2(float.MaxValue, float.MaxValue), max = new Vector2(float.MinValue, float.MinValue) };
            for (int i = 0; i < 4; i++)
            {
                // A rotated box becomes the axis-aligned box around its four corners, so it is
                // larger than Unity's oriented collider.
                Vector2 p = m.MultiplyPoint3x4(offset + new Vector2((i & 1) == 0 ? -size.x : size.x, i < 2 ? -size.y : size.y) / 2);
                s.min = new Vector2(Math.Min(s.min.x, p.x), Math.Min(s.min.y, p.y));
                s.max = new Vector2(Math.Max(s.max.x, p.x), Math.Max(s.max.y, p.y));
            }
            s.min -= grow;
            s.max += grow;
            return s;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Physics2D.Shape Shape(Vector2 grow)
        {
            Vector3 ls = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(ls.x), Math.Abs(ls.y)) + Math.Max(grow.x, grow.y);
            Vector2 c = transform.TransformPoint(offset);
            return new Physics2D.Shape { circle = true, center = c, radius = r, min = c - new Vector2(r, r), max = c + new Vector2(r, r) };
        }
    }

    public struct JointAngleLimits2D
    {
        public float min, max;
    }

    public class HingeJoint2D : Behaviour
    {
        public JointAngleLimits2D limits;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        private static readonly Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal struct Shape
        {
            public bool circle;
            public Vector2 center, min, max;
            public float radius;
        }

        private static IEnumerable<Collider2D> Colliders() => Engine.colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy);

        /// <summary>Touching counts (within rounding), as a body resting where PushOut left it touches.</summary>
        private static bool Overlap(Shape a, Shape b)
        {
            if (a.circle && b.circle) return (a.center - b.center).sqrMagnitude <= (a.radius + b.radius) * (a.radius + b.radius) + 1e-4f;
            if (a.circle || b.circle)
            {
                Shape c = a.circle ? a : b, box = a.circle ? b : a;
                var p = new Vector2(Mathf.Clamp(c.center.x, box.min.x, box.max.x), Mathf.Clamp(c.center.y, box.min.y, box.max.y));
                return (p - c.center).sqrMagnitude <= c.radius * c.radius + 1e-4f;
            }
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        /// <summary>Runs in steps of at most 0.02 s of scaled time, as a fixed update would; none while time is stopped.</summary>
        internal static void Simulate(float dt)
        {
            int steps = (int)Math.Ceiling(dt / 0.02f - 1e-4f);
            for (int i = 0; i < steps; i++)
            {
                Step(dt / steps);
            }
        }

        private static void Step(float dt)
        {
            var bodies = Engine.bodies.Where(b => !b.destroyed && b.gameObject.activeInHierarchy).ToList();
            foreach (Rigidbody2D rb in bodies.Where(b => b.bodyType != RigidbodyType2D.Static))
            {
                // Force is added to velocity without dividing by mass, as if every body weighed 1;
                // Unity divides by the body's mass.
                if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += (gravity * rb.gravityScale + rb.force) * dt;
                rb.force = Vector2.zero;
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            var all = Colliders().Select(c => (c, body: c.attachedRigidbody)).ToList();
            // Colliders without a moving body stay put while bodies are pushed: their shapes are taken once.
            var solids = all.Where(x => !x.c.isTrigger && (x.body == null || x.body.bodyType == RigidbodyType2D.Static)).Select(x => x.c.Shape(Vector2.zero)).ToList();
            // Dynamic bodies are pushed out only of solid colliders that have no body or a static
            // one, so they pass through each other and through kinematic bodies, which Unity would
            // resolve.
            foreach (var (c, body) in all.Where(x => x.body != null && x.body.bodyType == RigidbodyType2D.Dynamic && !x.c.isTrigger))
            {
                foreach (Shape s in solids)
                {
                    PushOut(c, s, body);
                }
            }
            var shapes = all.Select(x => (x.c, x.body, s: x.c.Shape(Vector2.zero))).OrderBy(x => x.s.min.x).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count && shapes[j].s.min.x <= shapes[i].s.max.x; j++)
                {
                    var (a, b) = (shapes[i], shapes[j]);
                    bool moving = a.body != null && a.body.bodyType != RigidbodyType2D.Static || b.body != null && b.body.bodyType != RigidbodyType2D.Static;
                    bool solid = !a.c.isTrigger && !b.c.isTrigger;
                    bool dynamic = a.body?.bodyType == RigidbodyType2D.Dynamic || b.body?.bodyType == RigidbodyType2D.Dynamic;
                    if (a.body == b.body || !moving || solid && !dynamic || !Overlap(a.s, b.s)) continue;
                    now.Add(a.c.GetInstanceID() < b.c.GetInstanceID() ? (a.c, b.c) : (b.c, a.c));
                }
            }
            // Collisions get only an Enter message here; Unity also sends OnCollisionStay2D and
            // OnCollisionExit2D.
            foreach (var (a, b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!contacts.Contains((a, b))) Notify(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", !trigger);
                else if (trigger) Notify(a, b, "OnTriggerStay2D", false);
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
            {
                if (a.isTrigger || b.isTrigger) Notify(a, b, "OnTriggerExit2D", false);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        private static void PushOut(Collider2D c, Shape b, Rigidbody2D body)
        {
            Shape a = c.Shape(Vector2.zero);
            if (!Overlap(a, b)) return;
            float left = a.max.x - b.min.x, right = b.max.x - a.min.x, down = a.max.y - b.min.y, up = b.max.y - a.min.y;
            float m = Math.Min(Math.Min(left, right), Math.Min(down, up));
            Vector2 push = m == up ? new Vector2(0, up) : m == down ? new Vector2(0, -down) : m == left ? new Vector2(-left, 0) : new Vector2(right, 0);
            body.transform.position += (Vector3)push;
            if (push.x != 0) body.velocity = new Vector2(0, body.velocity.y);
            else body.velocity = new Vector2(body.velocity.x, 0);
        }

        private static void Notify(Collider2D a, Collider2D b, string message, bool collision)
        {
            Deliver(a, b, message, collision);
            Deliver(b, a, message, collision);
        }

        private static void Deliver(Collider2D self, Collider2D other, string message, bool collision)
        {
            object arg = collision ? new Collision2D { collider = other } : (object)other;
            GameObject go = self.gameObject, bodyGo = self.attachedRigidbody?.gameObject;
            foreach (GameObject target in bodyGo != null && bodyGo != go ? new[] { go, bodyGo } : new[] { go })
            {
                foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!mb.destroyed) Engine.Send(mb, message, arg);
                }
            }
        }

        private static int Cast(Vector2 origin, Vector2 direction, Vector2 grow, RaycastHit2D[] results, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            bool still = d == Vector2.zero || distance <= 0;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Shape s = c.Shape(grow);
                float t, enter = 0, exit = float.MaxValue;
                if (s.circle)
                {
                    Vector2 o = origin - s.center;
                    float b = Vector2.Dot(o, d), q = o.sqrMagnitude - s.radius * s.radius;
                    if (q <= 0) t = 0;
                    else if (still || b > 0 || b * b - q < 0) continue;
                    else t = -b - (float)Math.Sqrt(b * b - q);
                }
                else if (origin.x >= s.min.x && origin.x <= s.max.x && origin.y >= s.min.y && origin.y <= s.max.y) t = 0;
                else if (still) continue;
                else
                {
                    for (int axis = 0; axis < 2; axis++)
                    {
                        float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? d.x : d.y, lo = axis == 0 ? s.min.x : s.min.y, hi = axis == 0 ? s.max.x : s.max.y;
                        if (Math.Abs(v) < 1e-9f)
                        {
                            if (o < lo || o > hi) enter = float.MaxValue;
                            continue;
                        }
                        float t1 = (lo - o) / v, t2 = (hi - o) / v;
                        enter = Math.Max(enter, Math.Min(t1, t2));
                        exit = Math.Min(exit, Math.Max(t1, t2));
                    }
                    if (enter > exit || enter < 0) continue;
                    t = enter;
                }
                if (t > distance && !still) continue;
                hits.Add(new RaycastHit2D { collider = c, distance = t, fraction = still || float.IsInfinity(distance) ? 0 : t / distance });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            int n = Math.Min(hits.Count, results.Length);
            hits.CopyTo(0, results, 0, n);
            return n;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var one = new RaycastHit2D[1];
            Cast(origin, direction, Vector2.zero, one, distance, layerMask);
            return one[0];
        }

        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(origin, direction, Vector2.zero, results, distance, layerMask);

        /// <summary>The cast box is axis aligned: the angle is not applied.</summary>
        public static int BoxCastNonAlloc(Vector2 origin, Vector2 size, float angle, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(origin, direction, size / 2, results, distance, layerMask);

        /// <summary>
        /// Boxes are grown by the radius on each axis, so a circle cast meets a square corner
        /// instead of a rounded one and can hit where Unity's would miss.
        /// </summary>
        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(origin, direction, new Vector2(radius, radius), results, distance, layerMask);
    }
}
