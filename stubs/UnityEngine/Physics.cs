// Stand-in for the Unity engine's physics (not rebuilt): the least that lets the game's contacts
// happen. Bodies move by gravity, forces and velocity; overlapping colliders send trigger and
// collision messages; there is no bounce.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum ForceMode2D { Force, Impulse }

    public enum ForceMode { Acceleration }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1, mass = 1;
        internal Vector2 force;
        internal Vector2? target;

        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
        }

        public void MovePosition(Vector2 position) => target = position;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal Rigidbody2D body
        {
            get
            {
                for (Transform t = transform; t is not null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
                return null;
            }
        }

        internal virtual Vector2 half => Vector2.zero;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 half => new Vector2(radius, radius);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 half => size / 2;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public static class Physics2D
    {
        public static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var colliders = new List<(Collider2D c, Rigidbody2D body, Vector2 min, Vector2 max)>();
            foreach (Component c in Engine.components)
            {
                if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
                if (c is Rigidbody2D rb)
                {
                    if (rb.bodyType != RigidbodyType2D.Static)
                    {
                        if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
                        rb.position = rb.target ?? rb.position + rb.velocity * dt;
                    }
                    rb.force = Vector2.zero;
                    rb.target = null;
                }
            }
            foreach (Component c in Engine.components)
                if (c is Collider2D col && col.enabled && !c.destroyed && c.gameObject.activeInHierarchy)
                {
                    Vector2 center = col.transform.position;
                    colliders.Add((col, col.body, center - col.half, center + col.half));
                }
            colliders.Sort((a, b) => a.min.x.CompareTo(b.min.x));
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count && colliders[j].min.x <= colliders[i].max.x; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if ((a.body is null && b.body is null) || (a.body is not null && ReferenceEquals(a.body, b.body))) continue;
                    if (!Overlap(a.c, b.c, a.min, a.max, b.min, b.max)) continue;
                    var pair = a.c.GetHashCode() < b.c.GetHashCode() ? (a.c, b.c) : (b.c, a.c);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    if (a.c.isTrigger || b.c.isTrigger)
                    {
                        Engine.SendTo(a.c.gameObject, "OnTriggerEnter2D", b.c);
                        Engine.SendTo(b.c.gameObject, "OnTriggerEnter2D", a.c);
                    }
                    else
                    {
                        Vector2 va = a.body?.velocity ?? Vector2.zero, vb = b.body?.velocity ?? Vector2.zero;
                        Engine.SendTo(a.c.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.c.gameObject, rigidbody = b.body, relativeVelocity = vb - va });
                        Engine.SendTo(b.c.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.c.gameObject, rigidbody = a.body, relativeVelocity = va - vb });
                    }
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
                {
                    Engine.SendTo(a.gameObject, "OnTriggerExit2D", b);
                    Engine.SendTo(b.gameObject, "OnTriggerExit2D", a);
                }
            touching = now;
        }

        static bool Overlap(Collider2D a, Collider2D b, Vector2 aMin, Vector2 aMax, Vector2 bMin, Vector2 bMax)
        {
            if (aMin.x > bMax.x || bMin.x > aMax.x || aMin.y > bMax.y || bMin.y > aMax.y) return false;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
                return ((Vector2)a.transform.position - (Vector2)b.transform.position).magnitude < ca.radius + cb.radius;
            if (a is CircleCollider2D || b is CircleCollider2D)
            {
                var (circle, min, max) = a is CircleCollider2D c ? (c, bMin, bMax) : ((CircleCollider2D)b, aMin, aMax);
                Vector2 p = circle.transform.position;
                var nearest = new Vector2(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y));
                return (p - nearest).magnitude < circle.radius;
            }
            return true;
        }
    }

    /// <summary>A 3D body, for the wheel example: spin only.</summary>
    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += torque * Time.fixedDeltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }
}
