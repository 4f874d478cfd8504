// Stand-in for Unity's 2D physics, written for this project: bodies move by their velocity each
// fixed step (gravity and forces on dynamic bodies), colliders are boxes taken from their sprite's
// size and scale, and overlapping colliders, one of them a trigger, send OnTriggerEnter2D and
// OnTriggerStay2D. Objects with a ParticleSystem send OnParticleCollision to what they overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;
        public float mass = 1f;
        [NonSerialized] private Vector2 m_Force;

        public void AddForce(Vector2 force)
        {
            m_Force += force;
        }

        internal void Integrate(float dt)
        {
            if (!isKinematic)
            {
                velocity += (Physics2D.gravity * gravityScale + m_Force / mass) * dt;
            }
            m_Force = Vector2.zero;
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get { return gameObject.GetComponentInParent<Rigidbody2D>(); }
        }

        /// <summary>The collider's size in its object's space before scaling: its sprite's size.</summary>
        internal virtual Vector2 LocalSize
        {
            get
            {
                var sr = GetComponent<SpriteRenderer>();
                if (sr != null && sr.sprite != null)
                {
                    return sr.sprite.bounds.size;
                }
                return Vector2.one;
            }
        }

        internal Rect WorldBox
        {
            get
            {
                Vector2 size = LocalSize;
                Vector3 scale = transform.lossyScale;
                float w = Math.Abs(size.x * scale.x);
                float h = Math.Abs(size.y * scale.y);
                Vector3 p = transform.position;
                return new Rect(p.x + offset.x * scale.x - w / 2f, p.y + offset.y * scale.y - h / 2f, w, h);
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Rect box = WorldBox;
            return point.x >= box.xMin && point.x <= box.xMax && point.y >= box.yMin && point.y <= box.yMax;
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
    }

    public sealed class CircleCollider2D : Collider2D
    {
        private float m_Radius;

        public float radius
        {
            get { return m_Radius > 0f ? m_Radius : Math.Max(base.LocalSize.x, base.LocalSize.y) / 2f; }
            set { m_Radius = value; }
        }

        internal override Vector2 LocalSize
        {
            get { return new Vector2(radius * 2f, radius * 2f); }
        }
    }

    public sealed class CapsuleCollider2D : Collider2D
    {
    }

    /// <summary>A 3D character controller in Unity; here only a component that the game requires.</summary>
    public sealed class CharacterController : Component
    {
    }

    /// <summary>Emits nothing; an object that has one sends OnParticleCollision to what its collider overlaps.</summary>
    public sealed class ParticleSystem : Component
    {
    }

    /// <summary>Pushes the dynamic bodies that its collider overlaps away from its centre (a negative force pulls them in) and slows them by its drag.</summary>
    public sealed class PointEffector2D : Behaviour
    {
        public float forceMagnitude;
        public float drag;

        internal void Apply(float dt)
        {
            Collider2D own = GetComponent<Collider2D>();
            if (own == null || !own.enabled)
            {
                return;
            }
            Rect area = own.WorldBox;
            foreach (Rigidbody2D body in EngineHost.Live<Rigidbody2D>())
            {
                Collider2D c = body.GetComponent<Collider2D>();
                if (body.isKinematic || c == null || body.gameObject == gameObject || !c.WorldBox.Overlaps(area))
                {
                    continue;
                }
                Vector2 away = (Vector2)(body.transform.position - transform.position);
                body.velocity += away.normalized * forceMagnitude / body.mass * dt;
                body.velocity *= 1f / (1f + drag * dt);
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        private static readonly HashSet<Tuple<Collider2D, Collider2D>> s_Touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        internal static void Reset()
        {
            s_Touching.Clear();
        }

        /// <summary>A point test: the first enabled collider on an active object that holds the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D hit = EngineHost.Live<Collider2D>().FirstOrDefault(c => c.enabled && c.OverlapPoint(origin));
            return new RaycastHit2D { collider = hit, point = origin };
        }

        internal static void Simulate(float dt)
        {
            foreach (PointEffector2D effector in EngineHost.Live<PointEffector2D>())
            {
                if (effector.enabled)
                {
                    effector.Apply(dt);
                }
            }
            foreach (Rigidbody2D body in EngineHost.Live<Rigidbody2D>())
            {
                body.Integrate(dt);
            }

            List<Collider2D> colliders = EngineHost.Live<Collider2D>().Where(c => c.enabled).ToList();
            var boxes = colliders.ToDictionary(c => c, c => c.WorldBox);
            var touching = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger))
                    {
                        continue;
                    }
                    Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    // At least one body, and not two colliders of the same body.
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB || !boxes[a].Overlaps(boxes[b]))
                    {
                        continue;
                    }
                    touching.Add(Tuple.Create(a, b));
                }
            }
            // As in Unity, trigger messages reach disabled behaviours too.
            foreach (var pair in touching)
            {
                string message = s_Touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                if (pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                {
                    EngineHost.SendToObject(pair.Item1.gameObject, message, pair.Item2, true);
                }
                if (pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                {
                    EngineHost.SendToObject(pair.Item2.gameObject, message, pair.Item1, true);
                }
            }
            s_Touching.Clear();
            s_Touching.UnionWith(touching);
        }

        /// <summary>Once a frame: each particle system hits the objects its collider overlaps.</summary>
        internal static void ParticleCollisions()
        {
            List<Collider2D> colliders = EngineHost.Live<Collider2D>().Where(c => c.enabled).ToList();
            foreach (ParticleSystem ps in EngineHost.Live<ParticleSystem>())
            {
                Collider2D own = ps.GetComponent<Collider2D>();
                if (own == null)
                {
                    continue;
                }
                Rect box = own.WorldBox;
                foreach (Collider2D other in colliders)
                {
                    if (other.gameObject != ps.gameObject && !other.transform.IsChildOf(ps.transform) && !ps.transform.IsChildOf(other.transform) && other.WorldBox.Overlaps(box) && ps && other)
                    {
                        EngineHost.SendToObject(other.gameObject, "OnParticleCollision", ps.gameObject);
                    }
                }
            }
        }
    }
}
