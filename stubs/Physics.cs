// Stand-in for the Unity engine (not the engine itself): bodies, box triggers, rays and layers, with no gravity,
// drag or solid collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force }

    /// <summary>Its position is its transform's position; mass 1.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 position) => target = position;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * Time.fixedDeltaTime;

        internal void Step()
        {
            position = target ?? position + velocity * Time.fixedDeltaTime;
            target = null;
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    /// <summary>An axis-aligned box round its object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Min => (Vector2)transform.position + offset - size * 0.5f;
        internal Vector2 Max => (Vector2)transform.position + offset + size * 0.5f;

        internal bool Overlaps(BoxCollider2D other) =>
            Min.x < other.Max.x && other.Min.x < Max.x && Min.y < other.Max.y && other.Min.y < Max.y;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public class AreaEffector2D : Component
    {
        public float forceMagnitude;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        /// <summary>The host names the project's layers here: a new name takes the next layer.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(n => names.IndexOf(n)).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | 1 << i);
    }

    public static class Physics2D
    {
        /// <summary>Each ordered pair (collider, other) that overlapped at the last step.</summary>
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Moves the bodies, then sends the trigger messages: a pair counts when one is a trigger and one has a body.</summary>
        internal static void Step()
        {
            foreach (var body in Engine.Live<Rigidbody2D>()) body.Step();
            var colliders = Engine.Live<BoxCollider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>(
                from a in colliders
                from b in colliders
                where a != b && (a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && a.Overlaps(b)
                select ((Collider2D)a, (Collider2D)b));
            foreach (var (a, b) in now) a.gameObject.Send(touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D", b);
            foreach (var (a, b) in touching.Except(now)) a.gameObject.Send("OnTriggerExit2D", b);
            touching = now;
        }

        /// <summary>The nearest active collider on a layer in the mask, and where the ray meets its box.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction.Normalize();
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var box in Engine.Live<BoxCollider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float enter = 0, leave = distance;
                Clip(origin.x, direction.x, box.Min.x, box.Max.x, ref enter, ref leave);
                Clip(origin.y, direction.y, box.Min.y, box.Max.y, ref enter, ref leave);
                if (enter <= leave && enter < nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit2D { collider = box, point = origin + direction * enter };
                }
            }
            return hit;
        }

        /// <summary>Narrows the ray's span [enter, leave] to where it lies between low and high on one axis.</summary>
        static void Clip(float origin, float direction, float low, float high, ref float enter, ref float leave)
        {
            if (direction == 0)
            {
                if (origin < low || origin > high) leave = -1;
                return;
            }
            float a = (low - origin) / direction, b = (high - origin) / direction;
            enter = Math.Max(enter, Math.Min(a, b));
            leave = Math.Min(leave, Math.Max(a, b));
        }
    }
}
