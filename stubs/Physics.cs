// Stand-in of the Unity engine, written from what the game's scripts call: box physics. Every
// collider is an axis-aligned box at its object's position.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector3 Center => Vector3.zero;
        internal virtual Vector3 Size => Vector3.one;
        internal Vector3 Min => transform.position + Center - Size * 0.5f;
        internal Vector3 Max => transform.position + Center + Size * 0.5f;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }

        internal void RestOn(Collider floor)
        {
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x, floor.Max.y - Center.y + Size.y / 2, p.z);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Center => center;
        internal override Vector3 Size => size;
    }

    public class MeshCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public float height = 2;
        public float radius = 0.5f;
        readonly List<Collider> inside = new List<Collider>();

        internal override Vector3 Size => new Vector3(radius * 2, height, radius * 2);

        // Moves, rests on the top of a solid box it would sink into, and tells the triggers it
        // enters, stays in or leaves.
        public void Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            foreach (Collider floor in Physics.Solid(gameObject))
            {
                if (Overlaps(floor)) RestOn(floor);
            }
            List<Collider> now = Host.Live<Collider>().Where(c => c.isTrigger && Overlaps(c)).ToList();
            foreach (Collider trigger in now) Touch(trigger, inside.Contains(trigger) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (Collider trigger in inside.Except(now).ToList()) Touch(trigger, "OnTriggerExit");
            inside.Clear();
            inside.AddRange(now);
        }

        void Touch(Collider trigger, string message)
        {
            Host.SendAll(trigger.gameObject, message, this);
            Host.SendAll(gameObject, message, trigger);
        }
    }

    // Falls under gravity; the first touch with a solid collider stops it and tells both objects.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Entries are never removed, so a body gets OnCollisionEnter once per collider and never
        /// OnCollisionStay or OnCollisionExit, which Unity sends.
        /// </summary>
        readonly List<Collider> touching = new List<Collider>();

        internal void Step(float deltaTime)
        {
            velocity = velocity + Physics.gravity * deltaTime;
            transform.position = transform.position + velocity * deltaTime;
            Collider own = GetComponent<Collider>();
            if (!own || !own.isActiveAndEnabled || own.isTrigger) return;
            foreach (Collider other in Physics.Solid(gameObject).Where(own.Overlaps).ToList())
            {
                own.RestOn(other);
                velocity = Vector3.zero;
                if (touching.Contains(other)) continue;
                touching.Add(other);
                Host.SendAll(gameObject, "OnCollisionEnter", new Collision(other));
                Host.SendAll(other.gameObject, "OnCollisionEnter", new Collision(own));
            }
        }
    }

    public class Collision
    {
        public readonly Collider collider;

        public Collision(Collider collider) => this.collider = collider;

        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static IEnumerable<Collider> Solid(GameObject except) => Host.Live<Collider>().Where(c => !c.isTrigger && c.gameObject != except);

        /// <summary>
        /// Trigger colliders never count here, while Unity's CheckSphere includes them by default.
        /// </summary>
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Solid(null).Any(c => (layerMask & 1 << c.gameObject.layer) != 0 && Vector3.Distance(position, Closest(position, c)) <= radius);

        static Vector3 Closest(Vector3 p, Collider box)
        {
            Vector3 min = box.Min, max = box.Max;
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }
    }
}
