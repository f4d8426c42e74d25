// Stand-in for the Unity engine's physics (Collider, BoxCollider, CapsuleCollider, CharacterController, Rigidbody,
// Collision, ControllerColliderHit, Ray, RaycastHit, Physics), written from what the game's scripts call: every
// collider is an axis-aligned box at its object's position, rotation ignored.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal virtual Vector3 Size => new Vector3(1, 2, 1);
        internal Vector3 half
        {
            get
            {
                Vector3 s = Vector3.Scale(Size, transform.lossyScale) / 2;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal bool live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Size => size;
    }

    public class CapsuleCollider : Collider { }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>
        /// Move returns nothing here, whereas Unity's returns CollisionFlags. There is no slope or
        /// step handling. isGrounded turns true only when the vertical sweep, moving down, stops at
        /// a collider.
        /// </summary>
        public void Move(Vector3 motion)
        {
            if (!enabled)
                return;
            var hits = new List<Collider>();
            Vector3 p = transform.position;
            isGrounded = false;
            for (int axis = 0; axis < 3; axis++)
                if (Physics.Sweep(this, ref p, axis, motion[axis], hits) && axis == 1 && motion.y < 0)
                    isGrounded = true;
            transform.position = p;
            foreach (var c in hits)
                Host.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject, collider = c, moveDirection = motion.normalized });
        }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic)
                velocity += force / mass;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject;
        public Collider collider;
        public Vector3 moveDirection;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public static class Physics
    {
        const float Eps = 1e-3f;
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Rigidbody, Collider)> contacts = new HashSet<(Rigidbody, Collider)>();

        internal static void Clear()
        {
            overlapping.Clear();
            contacts.Clear();
        }

        static List<Collider> Colliders() => Host.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        static IEnumerable<Collider> Solids(Transform outside) => Colliders().Where(c => !c.isTrigger && !c.transform.IsUnder(outside));

        static bool Apart(Collider a, Collider b, int axis, float margin) =>
            Math.Abs(a.transform.position[axis] - b.transform.position[axis]) >= a.half[axis] + b.half[axis] + margin;

        static bool Overlap(Collider a, Collider b, float margin) => Enumerable.Range(0, 3).All(axis => !Apart(a, b, axis, margin));

        /// <summary>Moves p along one axis by d, stopping at the surface of the first solid collider outside self's
        /// object tree; adds the colliders it stopped at to hits.</summary>
        internal static bool Sweep(Collider self, ref Vector3 p, int axis, float d, List<Collider> hits)
        {
            if (d == 0)
                return false;
            Vector3 h = self.half, from = p;
            float target = p[axis] + d;
            var stops = new List<(Collider, float)>();
            foreach (var c in Solids(self.transform))
            {
                Vector3 q = c.transform.position, k = c.half;
                bool across = Enumerable.Range(0, 3).All(j => j == axis || Math.Abs(from[j] - q[j]) < h[j] + k[j] - Eps);
                float face = d > 0 ? q[axis] - k[axis] - h[axis] : q[axis] + k[axis] + h[axis];
                if (across && (d > 0 ? p[axis] <= face + Eps && target > face : p[axis] >= face - Eps && target < face))
                    stops.Add((c, face));
            }
            float to = stops.Count == 0 ? target : d > 0 ? stops.Min(s => s.Item2) : stops.Max(s => s.Item2);
            p[axis] = to;
            hits.AddRange(stops.Where(s => Math.Abs(s.Item2 - to) < Eps).Select(s => s.Item1));
            return stops.Count > 0;
        }

        /// <summary>One physics step: bodies fall and move, then collision and trigger messages are sent.</summary>
        internal static void Step()
        {
            // Advances by the frame's deltaTime, unlike Unity, which steps physics on
            // Time.fixedDeltaTime. Gravity is a fixed 9.81 downward here, where Unity reads
            // Physics.gravity.
            float dt = Time.deltaTime;
            foreach (var body in Host.Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                var box = body.GetComponent<Collider>();
                if (body.isKinematic || box == null || !box.enabled)
                {
                    contacts.RemoveWhere(c => c.Item1 == body);
                    continue;
                }
                if (body.useGravity)
                    body.velocity.y -= 9.81f * dt;
                Vector3 p = body.transform.position;
                for (int axis = 0; axis < 3; axis++)
                    if (Sweep(box, ref p, axis, body.velocity[axis] * dt, new List<Collider>()))
                        body.velocity[axis] = 0;
                // Only position changes: angularVelocity is never applied and rotation stays as it
                // is, whereas a Unity Rigidbody turns by its angular velocity.
                body.transform.position = p;
                var touching = Solids(body.transform).Where(c => Overlap(box, c, Eps)).ToList();
                contacts.RemoveWhere(c => c.Item1 == body && !touching.Contains(c.Item2));
                // Only OnCollisionEnter is sent, once for each new contact pair. Unity also sends
                // OnCollisionStay and OnCollisionExit, which this stub never does.
                foreach (var c in touching.Where(c => contacts.Add((body, c))))
                {
                    Host.Send(body.gameObject, "OnCollisionEnter", new Collision { gameObject = c.gameObject });
                    Host.Send(c.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
                }
            }

            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (Moves(a) || Moves(b)) && a.transform.root != b.transform.root && Overlap(a, b, -Eps))
                        now.Add((a, b));
                }
            foreach (var (a, b) in now)
                Tell(a, b, overlapping.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var (a, b) in overlapping.Where(pair => !now.Contains(pair) && pair.Item1.live && pair.Item2.live))
                Tell(a, b, "OnTriggerExit");
            overlapping = now;
        }

        static bool Moves(Collider c) => c is CharacterController || c.attachedRigidbody != null;

        static void Tell(Collider a, Collider b, string message)
        {
            Host.Send(a.gameObject, message, b);
            Host.Send(b.gameObject, message, a);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float nearest = maxDistance;
            bool found = false;
            foreach (var c in Colliders())
            {
                Vector3 q = c.transform.position, k = c.half;
                float enter = 0, leave = float.MaxValue;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = ray.origin[axis] - q[axis], d = ray.direction[axis];
                    inside &= Math.Abs(o) < k[axis];
                    if (Math.Abs(d) < 1e-9f)
                    {
                        if (Math.Abs(o) > k[axis])
                            leave = -1;
                        continue;
                    }
                    float t1 = (-k[axis] - o) / d, t2 = (k[axis] - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (!inside && enter <= leave && enter <= nearest)
                {
                    nearest = enter;
                    found = true;
                    hit = new RaycastHit { transform = c.transform, point = ray.origin + ray.direction * enter };
                }
            }
            return found;
        }
    }
}
