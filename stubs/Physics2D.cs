// Stand-in for Unity's 2D physics (UnityEngine): Rigidbody2D velocity, colliders measured as
// world-space boxes, OnTriggerEnter2D when a pair with a trigger starts to overlap, and
// Physics2D.OverlapCapsuleAll. Nothing blocks movement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity { get; set; }
        public bool simulated { get; set; } = true;
    }

    public enum CapsuleDirection2D { Vertical, Horizontal }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal abstract Vector2 LocalSize { get; }

        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();

        internal GameObject Body => attachedRigidbody?.gameObject ?? gameObject;

        internal bool Touchable => enabled && !destroyed && gameObject.activeInHierarchy && attachedRigidbody?.simulated != false;

        internal Bounds WorldBounds()
        {
            Vector3 scale = transform.lossyScale;
            Quaternion rot = transform.rotation;
            Vector3 center = transform.position + rot * Vector3.Scale(scale, offset);
            float w = LocalSize.x * Math.Abs(scale.x), h = LocalSize.y * Math.Abs(scale.y);
            Vector3 axis = rot * Vector3.right;
            float cos = Math.Abs(axis.x), sin = Math.Abs(axis.y);
            return new Bounds(center, new Vector3(cos * w + sin * h, sin * w + cos * h, 0f));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        internal override Vector2 LocalSize => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector2 LocalSize => new Vector2(radius * 2f, radius * 2f);
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(0.5f, 1f);
        public CapsuleDirection2D direction { get; set; }
        internal override Vector2 LocalSize => size;
    }

    public static class Physics2D
    {
        internal static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (var go in Engine.objects)
                foreach (var c in go.components)
                    if (c is Collider2D col && col.Touchable)
                        list.Add(col);
            return list;
        }

        internal static void Step(float dt)
        {
            foreach (var go in Engine.objects.ToArray())
            {
                var rb = go.GetComponent<Rigidbody2D>();
                if (rb != null && rb.simulated && go.activeInHierarchy && rb.linearVelocity != Vector2.zero)
                    go.transform.position += (Vector3)(rb.linearVelocity * dt);
            }

            var cols = Colliders();
            var boxes = cols.ConvertAll(c => c.WorldBounds());
            var bodies = cols.ConvertAll(c => c.Body);
            var now = new HashSet<(int, int)>();
            var enters = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (!(a.isTrigger || b.isTrigger) || bodies[i] == bodies[j] || !boxes[i].Intersects(boxes[j]))
                        continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (!touching.Contains(key))
                        enters.Add((a, b));
                }
            touching = now;

            foreach (var (a, b) in enters)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        static void Send(Collider2D self, Collider2D other)
        {
            if (!self.Touchable || !other.Touchable)
                return;
            Engine.SendMessage(self.gameObject, "OnTriggerEnter2D", other);
            if (self.Body != self.gameObject)
                Engine.SendMessage(self.Body, "OnTriggerEnter2D", other);
        }

        public static Collider2D[] OverlapCapsuleAll(Vector2 point, Vector2 size, CapsuleDirection2D direction, float angle)
        {
            var area = new Bounds(point, size);
            return Colliders().FindAll(c => c.WorldBounds().Intersects(area)).ToArray();
        }
    }
}
