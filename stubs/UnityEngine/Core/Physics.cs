// Stand-in engine (not Unity): physics reduced to bodies moved by velocity, sphere/box overlaps, trigger enter, collision enter/stay with push-out; Rigidbody2D holds fields only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2, ContinuousSpeculative = 3 }

    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        /// <summary>
        /// Only stored: Physics.Step here never rotates a body or reads these three settings, while
        /// Unity's solver uses freezeRotation, collisionDetectionMode and interpolation.
        /// </summary>
        public bool freezeRotation { get; set; }

        public CollisionDetectionMode collisionDetectionMode { get; set; }

        public RigidbodyInterpolation interpolation { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public bool simulated { get; set; } = true;

        /// <summary>
        /// Velocity changes at once by force times fixedDeltaTime, as if the mass were 1, and
        /// Physics.Step here never moves a Rigidbody2D; Unity divides by mass and applies the force
        /// in its next physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity = velocity + force * Time.fixedDeltaTime; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    Rigidbody rb = t.m_GameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct ContactPoint
    {
        internal Vector3 m_Point, m_Normal;
        public Vector3 point { get { return m_Point; } }

        public Vector3 normal { get { return m_Normal; } }
    }

    public class Collision
    {
        internal Collider m_Collider;
        internal ContactPoint[] m_Contacts;

        public Collider collider { get { return m_Collider; } }

        public GameObject gameObject { get { return m_Collider.gameObject; } }

        public ContactPoint[] contacts { get { return m_Contacts; } }
    }

    internal static class Physics
    {
        /// <summary>
        /// Gravity is fixed at this value here, while Unity's Physics.gravity can be set at
        /// runtime.
        /// </summary>
        internal static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);
        const float Slop = 0.001f;
        static HashSet<(int, int)> s_Touching = new HashSet<(int, int)>();

        struct Shape
        {
            public Collider col;
            public Rigidbody body;
            public bool sphere;
            public Vector3 center, half;
            public float radius;
        }

        internal static void Reset() { s_Touching.Clear(); }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (GameObject go in Player.LiveObjects().ToArray())
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb == null || !go.activeInHierarchy) continue;
                if (!rb.isKinematic)
                {
                    if (rb.useGravity) rb.velocity += Gravity * dt;
                    rb.transform.position += rb.velocity * dt;
                }
            }

            List<Shape> shapes = new List<Shape>();
            foreach (GameObject go in Player.LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                        if (c is Collider && ((Collider)c).enabled) shapes.Add(MakeShape((Collider)c));

            HashSet<(int, int)> touching = new HashSet<(int, int)>();
            List<Action> messages = new List<Action>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Collider a = shapes[i].col, b = shapes[j].col;
                    Rigidbody ra = shapes[i].body, rbB = shapes[j].body;
                    if (ra == null && rbB == null) continue;
                    if (ra != null && ra == rbB) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool dynA = ra != null && !ra.isKinematic, dynB = rbB != null && !rbB.isKinematic;
                    if (!trigger && !dynA && !dynB) continue;
                    var key = (Math.Min(a.m_InstanceID, b.m_InstanceID), Math.Max(a.m_InstanceID, b.m_InstanceID));
                    bool was = s_Touching.Contains(key);
                    Shape sa = dynA ? MakeShape(a) : shapes[i], sb = dynB ? MakeShape(b) : shapes[j];
                    Vector3 normal, point;
                    float depth;
                    Overlap(sa, sb, out normal, out depth, out point);
                    if (!(depth > 0f || (was && !trigger && depth >= -Slop))) continue;
                    touching.Add(key);
                    if (trigger)
                    {
                        // Only entering is reported: this step sends no OnTriggerStay,
                        // OnTriggerExit or OnCollisionExit, all of which Unity sends.
                        if (!was) messages.Add(() => { Notify(a, ra, "OnTriggerEnter", b); Notify(b, rbB, "OnTriggerEnter", a); });
                        continue;
                    }
                    if (depth > 0f)
                    {
                        // Two dynamic bodies split the depth evenly, and a lone dynamic body takes
                        // all of it; Unity's solver weighs mass, friction and bounciness instead.
                        float shareA = dynA ? (dynB ? 0.5f : 1f) : 0f;
                        Push(ra, normal, depth * shareA);
                        Push(rbB, normal * -1f, depth * (1f - shareA));
                    }
                    string msg = was ? "OnCollisionStay" : "OnCollisionEnter";
                    // Each collision carries a single contact point, where Unity can report
                    // several.
                    Collision toA = MakeCollision(b, a, normal, point);
                    Collision toB = MakeCollision(a, b, normal * -1f, point);
                    messages.Add(() => { Notify(a, ra, msg, toA); Notify(b, rbB, msg, toB); });
                }
            }
            s_Touching = touching;
            foreach (Action m in messages) m();
        }

        static Shape MakeShape(Collider c)
        {
            Rigidbody rb = c.attachedRigidbody;
            Transform t = c.transform;
            Vector3 s = t.lossyScale;
            Vector3 abs = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            Shape shape = new Shape { col = c, body = rb };
            if (c is SphereCollider)
            {
                SphereCollider sc = (SphereCollider)c;
                shape.sphere = true;
                shape.center = t.TransformPoint(sc.center);
                shape.radius = sc.radius * Math.Max(abs.x, Math.Max(abs.y, abs.z));
            }
            else
            {
                BoxCollider bc = (BoxCollider)c;
                // Boxes stay axis-aligned here: the transform's rotation changes neither the box
                // centre nor its extents, while Unity's box colliders turn with their transform.
                shape.center = t.position + Vector3.Scale(bc.center, s);
                Vector3 size = Vector3.Scale(bc.size, abs);
                shape.half = new Vector3(Math.Abs(size.x) * 0.5f, Math.Abs(size.y) * 0.5f, Math.Abs(size.z) * 0.5f);
            }
            return shape;
        }

        /// normal points from b toward a; depth > 0 when they overlap.
        static void Overlap(Shape a, Shape b, out Vector3 normal, out float depth, out Vector3 point)
        {
            if (a.sphere && b.sphere)
            {
                Vector3 d = a.center - b.center;
                float dist = d.magnitude;
                normal = dist > 1e-6f ? d * (1f / dist) : Vector3.up;
                depth = a.radius + b.radius - dist;
                point = b.center + normal * b.radius;
            }
            else if (a.sphere || b.sphere)
            {
                bool flip = b.sphere;
                Shape s = flip ? b : a, box = flip ? a : b;
                SphereBox(s, box, out normal, out depth, out point);
                if (flip) normal = normal * -1f;
            }
            else
            {
                Vector3 d = a.center - b.center;
                float px = a.half.x + b.half.x - Math.Abs(d.x);
                float py = a.half.y + b.half.y - Math.Abs(d.y);
                float pz = a.half.z + b.half.z - Math.Abs(d.z);
                depth = Math.Min(px, Math.Min(py, pz));
                if (depth == px) normal = new Vector3(d.x < 0f ? -1f : 1f, 0f, 0f);
                else if (depth == py) normal = new Vector3(0f, d.y < 0f ? -1f : 1f, 0f);
                else normal = new Vector3(0f, 0f, d.z < 0f ? -1f : 1f);
                point = (a.center + b.center) * 0.5f;
            }
        }

        /// normal points from the box toward the sphere.
        static void SphereBox(Shape s, Shape box, out Vector3 normal, out float depth, out Vector3 point)
        {
            Vector3 min = box.center - box.half, max = box.center + box.half, c = s.center;
            Vector3 q = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
            Vector3 d = c - q;
            float dist = d.magnitude;
            if (dist > 1e-6f)
            {
                normal = d * (1f / dist);
                depth = s.radius - dist;
                point = q;
                return;
            }
            // centre inside the box: leave through the nearest face
            float[] gaps = { c.x - min.x, max.x - c.x, c.y - min.y, max.y - c.y, c.z - min.z, max.z - c.z };
            Vector3[] dirs = { Vector3.left, Vector3.right, Vector3.down, Vector3.up, Vector3.back, Vector3.forward };
            int best = 0;
            for (int k = 1; k < 6; k++) if (gaps[k] < gaps[best]) best = k;
            normal = dirs[best];
            depth = s.radius + gaps[best];
            point = c + normal * gaps[best];
        }

        static void Push(Rigidbody rb, Vector3 normal, float distance)
        {
            if (rb == null || rb.isKinematic || distance <= 0f) return;
            rb.transform.position += normal * distance;
            float into = Vector3.Dot(rb.velocity, normal);
            if (into < 0f) rb.velocity -= normal * into;
        }

        static Collision MakeCollision(Collider other, Collider self, Vector3 normal, Vector3 point)
        {
            ContactPoint cp = new ContactPoint { m_Point = point, m_Normal = normal };
            return new Collision { m_Collider = other, m_Contacts = new[] { cp } };
        }

        /// Physics messages go to every MonoBehaviour on the collider's GameObject and on its Rigidbody's, enabled or not.
        static void Notify(Collider self, Rigidbody body, string message, object arg)
        {
            if (self.m_Destroyed || !self.m_GameObject.activeInHierarchy) return;
            foreach (Component c in self.m_GameObject.m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) Player.Send(c, message, arg);
            if (body != null && body.m_GameObject != self.m_GameObject && !body.m_Destroyed)
                foreach (Component c in body.m_GameObject.m_Components.ToArray())
                    if (c is MonoBehaviour && !c.m_Destroyed) Player.Send(c, message, arg);
        }
    }
}
