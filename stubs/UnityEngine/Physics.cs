// Stand-in for the Unity engine's physics (not the engine itself): no gravity, no forces. Each
// frame every Rigidbody that is not kinematic moves by its velocity; a solid move into another
// solid collider is stopped where the two touch; boxes are tested in x and y; trigger and
// collision messages follow.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        /// <summary>
        /// useGravity is never read in this stub; in Unity, a non-kinematic body with it set falls
        /// under gravity.
        /// </summary>
        public bool useGravity = true;
        public bool detectCollisions = true;
        /// <summary>
        /// freezeRotation and the rotation bits of constraints have no effect here, since this stub
        /// never rotates a body; Unity applies them to the body's physics rotation.
        /// </summary>
        public bool freezeRotation;
        public RigidbodyConstraints constraints;

        /// <summary>Setting it moves the transform.</summary>
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();

        internal virtual Vector3 Center => transform.position;
        internal virtual Vector3 HalfSize => Vector3.zero;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box follows the transform's position and scale but not its rotation, so it stays
        /// axis-aligned; Unity turns a BoxCollider's center and extents with the transform.
        /// </summary>
        internal override Vector3 Center => transform.position + Vector3.Scale(center, transform.lossyScale);
        internal override Vector3 HalfSize
        {
            get { Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    internal static class Physics
    {
        private const float Skin = 1e-4f;
        private static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        internal static void Reset() { contacts.Clear(); }

        private static bool Active(Collider c) => c != null && c.enabled && c.gameObject.InScene && c.gameObject.activeInHierarchy
            && (c.attachedRigidbody is not Rigidbody rb || rb.detectCollisions);

        internal static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.Center - b.Center, ha = a.HalfSize, hb = b.HalfSize;
            return Math.Abs(d.x) < ha.x + hb.x - Skin && Math.Abs(d.y) < ha.y + hb.y - Skin;
        }

        // Solid colliders are in contact while they overlap or touch along a side.
        private static bool Touching(Collider a, Collider b)
        {
            Vector3 d = a.Center - b.Center, ha = a.HalfSize, hb = b.HalfSize;
            float gx = Math.Abs(d.x) - ha.x - hb.x, gy = Math.Abs(d.y) - ha.y - hb.y;
            return gx < Skin && gy < Skin && (gx < -Skin || gy < -Skin);
        }

        private static (Collider, Collider) Key(Collider a, Collider b) => a.GetHashCode() <= b.GetHashCode() ? (a, b) : (b, a);

        internal static void Simulate()
        {
            var colliders = EngineHost.Live().SelectMany(g => g.components.OfType<Collider>()).Where(Active).ToList();
            foreach (var body in EngineHost.Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                Move(body, colliders);

            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra is null && rb is null || ra is not null && ReferenceEquals(ra, rb)) continue;
                    var key = Key(a, b);
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Solid pairs are reported even when both bodies are kinematic, or when one is
                    // kinematic and the other has no Rigidbody. Unity sends no collision messages
                    // for such pairs, only trigger messages.
                    if (trigger ? Overlap(a, b) : Touching(a, b)) now[key] = trigger;
                }
            var before = contacts;
            contacts = now;
            foreach (var pair in now)
                Send(pair.Key, pair.Value, before.ContainsKey(pair.Key) ? "Stay" : "Enter");
            // A collider turned off, deactivated or destroyed while touching gets no exit message.
            foreach (var pair in before.Where(p => !now.ContainsKey(p.Key) && Active(p.Key.Item1) && Active(p.Key.Item2)))
                Send(pair.Key, pair.Value, "Exit");
        }

        private static void Move(Rigidbody body, List<Collider> colliders)
        {
            // A kinematic body is moved only by setting its position, never by its velocity.
            if (body.isKinematic) return;
            Vector3 v = body.velocity;
            if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            Vector3 delta = v * Time.deltaTime;
            if (delta.sqrMagnitude == 0) return;
            var mine = colliders.Where(c => !c.isTrigger && ReferenceEquals(c.attachedRigidbody, body)).ToList();
            if (mine.Count == 0) { body.position += delta; return; }
            var others = colliders.Where(c => !c.isTrigger && !ReferenceEquals(c.attachedRigidbody, body)).ToList();
            body.position += new Vector3(0, 0, delta.z);
            for (int axis = 0; axis < 2; axis++)
            {
                Vector3 step = axis == 0 ? new Vector3(delta.x, 0, 0) : new Vector3(0, delta.y, 0);
                if (step.sqrMagnitude == 0) continue;
                var touching = others.Where(o => mine.Any(m => Overlap(m, o))).ToHashSet();
                body.position += step;
                var hits = (from m in mine from o in others where !touching.Contains(o) && Overlap(m, o) select (m, o)).ToList();
                if (hits.Count == 0) continue;
                // Stopped short where the boxes touch, and the speed along this axis is lost.
                float moved = axis == 0 ? step.x : step.y, sign = Math.Sign(moved), allowed = Math.Abs(moved);
                foreach (var (m, o) in hits)
                {
                    float gap = axis == 0 ? Math.Abs(o.Center.x - m.Center.x) - m.HalfSize.x - o.HalfSize.x
                                          : Math.Abs(o.Center.y - m.Center.y) - m.HalfSize.y - o.HalfSize.y;
                    allowed = Math.Min(allowed, Math.Max(0f, Math.Abs(moved) + gap));
                }
                body.position -= step * (1 - allowed / Math.Abs(moved));
                Vector3 stopped = body.velocity;
                if (axis == 0) stopped.x = 0; else stopped.y = 0;
                body.velocity = stopped;
            }
        }

        private static void Send((Collider a, Collider b) pair, bool trigger, string phase)
        {
            Deliver(pair.a, pair.b, trigger, phase);
            Deliver(pair.b, pair.a, trigger, phase);
        }

        // Reaches every MonoBehaviour on the collider's object and on its Rigidbody's object,
        // enabled or not, as in the engine.
        private static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            if (!Active(self) || !Active(other)) return;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            var targets = new List<GameObject> { self.gameObject };
            GameObject bodyObject = self.attachedRigidbody?.gameObject;
            if (bodyObject is not null && !ReferenceEquals(bodyObject, self.gameObject)) targets.Add(bodyObject);
            object argument = trigger ? other : new Collision { collider = other, gameObject = other.attachedRigidbody?.gameObject ?? other.gameObject };
            foreach (var target in targets)
                foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.destroyed || !target.activeInHierarchy) continue;
                    if (EngineHost.FindMethod(b.GetType(), message, 1) != null) EngineHost.Call(b, message, argument);
                    else EngineHost.Call(b, message);
                }
        }
    }
}
