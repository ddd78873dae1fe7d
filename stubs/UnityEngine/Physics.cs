// Stand-in for Unity's physics: axis-aligned box colliders, a CharacterController and a Rigidbody
// that land on solid boxes, a raycast, and trigger messages. No walls, no rotation of boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Move here only lands on the tops of solid boxes and never stops against walls. Unity's
    /// CharacterController also collides with walls.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool isTrigger;
        internal abstract Vector3 Extents { get; }
        internal virtual Vector3 Center => transform.position;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Extents => size / 2;
        internal override Vector3 Center => transform.position + center;
    }

    public class CharacterController : Collider
    {
        public float height = 2;
        public float radius = 0.5f;
        public float stepOffset = 0.3f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal override Vector3 Extents => new Vector3(radius, height / 2, radius);

        public void Move(Vector3 motion)
        {
            Vector3 from = transform.position;
            isGrounded = Physics.Slide(this, motion, out Vector3 to);
            velocity = (to - from) / Time.deltaTime;
            transform.position = to;
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force / mass * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1);
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders(bool solidBoxesOnly)
        {
            var list = new List<Collider>();
            foreach (var go in GameObject.all)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is Collider col && (!solidBoxesOnly || (col is BoxCollider && !col.isTrigger))) list.Add(col);
            return list;
        }

        /// <summary>
        /// Moves the body's collider by motion; a downward move stopped by the top of a solid box
        /// below lands on it. Returns whether it landed.
        /// </summary>
        internal static bool Slide(Component body, Vector3 motion, out Vector3 to)
        {
            to = body.transform.position + motion;
            var self = body.GetComponent<Collider>();
            if (motion.y >= 0 || self == null) return false;
            float bottom = self.Center.y - self.Extents.y, top = float.NegativeInfinity;
            foreach (var box in Colliders(true))
            {
                Vector3 c = box.Center, e = box.Extents;
                float boxTop = c.y + e.y;
                if (box.gameObject != body.gameObject && Math.Abs(to.x - c.x) <= e.x && Math.Abs(to.z - c.z) <= e.z
                    && boxTop <= bottom + 1e-4f && boxTop >= bottom + motion.y && boxTop > top) top = boxTop;
            }
            if (float.IsNegativeInfinity(top)) return false;
            to.y += top - (bottom + motion.y);
            return true;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 d = direction / direction.magnitude;
            float best = float.PositiveInfinity;
            // Only solid box colliders are tested in this stub. Unity's default raycast also hits
            // trigger colliders and CharacterControllers.
            foreach (var box in Colliders(true))
            {
                Vector3 c = box.Center, e = box.Extents;
                float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, dir = { d.x, d.y, d.z }, ext = { e.x, e.y, e.z };
                float near = 0, far = float.PositiveInfinity;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= Math.Abs(o[i]) < ext[i];
                    if (dir[i] == 0) { if (Math.Abs(o[i]) > ext[i]) far = -1; continue; }
                    float t1 = (-ext[i] - o[i]) / dir[i], t2 = (ext[i] - o[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && near < best) best = near;
            }
            hitInfo.distance = best;
            return best < float.PositiveInfinity;
        }

        /// <summary>One physics step: rigidbodies fall and move, then triggers send OnTriggerEnter.</summary>
        internal static void Step()
        {
            var all = Colliders(false);
            foreach (var go in GameObject.all.ToArray())
            {
                var rb = go.GetComponent<Rigidbody>();
                if (rb == null || !go.activeInHierarchy) continue;
                if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * Time.fixedDeltaTime;
                if (Slide(rb, rb.velocity * Time.fixedDeltaTime, out Vector3 to)) rb.velocity.y = 0;
                go.transform.position = to;
            }
            foreach (var trigger in all)
            {
                if (!trigger.isTrigger) continue;
                foreach (var other in all)
                {
                    if (other.gameObject == trigger.gameObject || (other.GetComponent<CharacterController>() == null && other.GetComponent<Rigidbody>() == null)) continue;
                    Vector3 d = other.Center - trigger.Center, e = other.Extents + trigger.Extents;
                    // Leaving a trigger only drops the pair here. Unity would also send
                    // OnTriggerExit and OnTriggerStay.
                    if (Math.Abs(d.x) > e.x || Math.Abs(d.y) > e.y || Math.Abs(d.z) > e.z) touching.Remove((trigger, other));
                    else if (touching.Add((trigger, other)))
                    {
                        trigger.gameObject.SendMessage("OnTriggerEnter", other);
                        other.gameObject.SendMessage("OnTriggerEnter", trigger);
                    }
                }
            }
        }
    }
}
