// Plain stand-in for the Unity engine: boxes for colliders, rays, and bodies that fall, stop at the
// first box in their path and report their contacts. No rotation, friction or bounce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, freezeRotation;

        /// <summary>An impulse on a body of mass 1 adds to its velocity.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    /// <summary>An axis-aligned box of its transform's scale about its position.</summary>
    public class Collider : Component
    {
        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct LayerMask
    {
        /// <summary>The layer names, as the project's settings give them.</summary>
        public static readonly string[] names = new string[32];

        /// <summary>
        /// Only names the host has stored count, so a built-in name such as Default gives no bit
        /// here, whereas in Unity layer 0 is Default.
        /// </summary>
        public static int GetMask(params string[] layerNames) => layerNames.Select(n => Array.IndexOf(names, n)).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | 1 << i);
    }

    public static class Physics
    {
        const float Epsilon = 1e-4f;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest box within reach, skipping the boxes that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float nearest = maxDistance;
            bool found = false;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Vector3 min = collider.bounds.min, max = collider.bounds.max;
                float enter = 0f, exit = nearest;
                int face = -1;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (MathF.Abs(dir[i]) < 1e-9f)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) exit = -1f;
                        continue;
                    }
                    float near = ((dir[i] > 0 ? min[i] : max[i]) - origin[i]) / dir[i];
                    float far = ((dir[i] > 0 ? max[i] : min[i]) - origin[i]) / dir[i];
                    if (near > enter)
                    {
                        enter = near;
                        face = i;
                    }
                    exit = MathF.Min(exit, far);
                }
                if (face < 0 || enter > exit) continue;
                var normal = Vector3.zero;
                normal[face] = -MathF.Sign(dir[face]);
                hitInfo = new RaycastHit { point = origin + dir * enter, normal = normal, collider = collider };
                nearest = enter;
                found = true;
            }
            return found;
        }

        static float Overlap(Bounds a, Bounds b, int i) => MathF.Min(a.max[i], b.max[i]) - MathF.Max(a.min[i], b.min[i]);

        /// <summary>The share of the move after which box a meets box b, or 1 when it does not.</summary>
        static float Sweep(Bounds a, Vector3 move, Bounds b)
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float overlap = Overlap(a, b, i), speed = MathF.Abs(move[i]);
                if (speed < 1e-9f)
                {
                    if (overlap <= Epsilon) return 1f;
                    continue;
                }
                float gap = move[i] > 0 ? b.min[i] - a.max[i] : a.min[i] - b.max[i];
                if (overlap <= Epsilon)
                {
                    if (gap < -Epsilon) return 1f;
                    enter = MathF.Max(enter, MathF.Max(gap, 0f) / speed);
                }
                exit = MathF.Min(exit, (gap + 2 * a.extents[i] + 2 * b.extents[i]) / speed);
            }
            return enter >= 0f && enter <= 1f && enter < exit ? enter : 1f;
        }

        /// <summary>Gravity, push-out, the swept move of each body, then OnCollisionEnter for each new contact.</summary>
        internal static void Step()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            var touching = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                var own = body.GetComponent<Collider>();
                if (body.isKinematic || own == null) continue;
                body.velocity.y -= 9.81f * Time.deltaTime;
                Collider[] others = colliders.Where(c => c != own).ToArray();
                foreach (Collider other in others)
                {
                    Bounds a = own.bounds, b = other.bounds;
                    if (Enumerable.Range(0, 3).Any(i => Overlap(a, b, i) <= Epsilon)) continue;
                    int axis = Enumerable.Range(0, 3).OrderBy(i => Overlap(a, b, i)).First();
                    Vector3 position = body.transform.position;
                    position[axis] += Overlap(a, b, axis) * (a.center[axis] < b.center[axis] ? -1f : 1f);
                    body.transform.position = position;
                }
                Vector3 move = body.velocity * Time.deltaTime;
                float share = others.Select(o => Sweep(own.bounds, move, o.bounds)).DefaultIfEmpty(1f).Min();
                // Any hit zeroes the whole velocity. A hit at the very start of the move gives a
                // share of 0 and leaves the body where it is, so a body resting on a box does not
                // slide along it by velocity, whereas Unity keeps the motion along the surface.
                if (share < 1f) body.velocity = Vector3.zero;
                body.transform.position += move * share;
                foreach (Collider other in others.Where(o => Enumerable.Range(0, 3).All(i => Overlap(own.bounds, o.bounds, i) >= -Epsilon)))
                {
                    touching.Add((own, other));
                    touching.Add((other, own));
                }
            }
            foreach (var (self, other) in touching.Where(pair => !contacts.Contains(pair)).ToList())
            {
                foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>())
                    behaviour.Send("OnCollisionEnter", new Collision { gameObject = other.gameObject });
            }
            contacts = touching;
        }
    }
}
