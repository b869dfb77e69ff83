// A plain stand-in for the Unity engine, which can't be had here: axis-aligned boxes, rays, and
// bodies that fall, rest, get pushed and report new contacts. Nothing turns, bounces or rubs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal Vector3 min => transform.position - size * 0.5f;
        internal Vector3 max => transform.position + size * 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        internal HashSet<BoxCollider> contacts = new HashSet<BoxCollider>();

        // Mass 1, over one frame.
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        const float Touch = 1e-4f;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(new Ray(origin, direction), out _, maxDistance);

        // The nearest box that the ray enters within maxDistance; a box it starts inside is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // Distances are counted in lengths of the direction vector, which is not normalised
            // here; Unity normalises the direction, so its maxDistance is in world units.
            hitInfo = default;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>()) {
                Vector3 min = box.min, max = box.max;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int a = 0; a < 3; a++) {
                    float from = ray.origin[a], along = ray.direction[a];
                    if (along == 0) {
                        if (from < min[a] || from > max[a]) far = -1;
                        continue;
                    }
                    float t1 = (min[a] - from) / along, t2 = (max[a] - from) / along;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > 0 && near <= far && near <= maxDistance) {
                    maxDistance = near;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }

        // Moves each body one frame, axis by axis; a move into another box stops against it and drops
        // the velocity into it. Both sides of a contact that the body didn't have a frame ago hear of it.
        internal static void Simulate(GameObject[] live)
        {
            var boxes = Object.FindObjectsOfType<BoxCollider>();
            foreach (var o in live) {
                var body = o.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic) continue;
                if (body.useGravity) body.velocity += gravity * Time.deltaTime;
                var own = o.GetComponent<BoxCollider>();
                var half = own == null ? new Vector3(0, 0, 0) : own.size * 0.5f;
                var position = o.transform.position;
                var touched = new HashSet<BoxCollider>();
                for (int a = 0; a < 3; a++) {
                    float step = body.velocity[a] * Time.deltaTime;
                    var stops = new List<(BoxCollider box, float at)>();
                    foreach (var box in boxes) {
                        Vector3 low = position - half, high = position + half;
                        if (box == own || Overlap(low, high, box)) continue;
                        if (step < 0) low[a] += step; else high[a] += step;
                        if (!Overlap(low, high, box)) continue;
                        float at = step > 0 ? box.min[a] - position[a] - half[a] : box.max[a] - position[a] + half[a];
                        stops.Add((box, at));
                        step = step > 0 ? Math.Min(step, at) : Math.Max(step, at);
                    }
                    foreach (var stop in stops.Where(s => Math.Abs(s.at - step) < Touch)) {
                        touched.Add(stop.box);
                        body.velocity[a] = 0;
                    }
                    position[a] += step;
                }
                o.transform.position = position;
                foreach (var box in touched.Where(b => !body.contacts.Contains(b))) {
                    Tell(o, box.gameObject);
                    Tell(box.gameObject, o);
                }
                body.contacts = touched;
            }
        }

        static bool Overlap(Vector3 low, Vector3 high, BoxCollider box)
        {
            Vector3 min = box.min, max = box.max;
            for (int a = 0; a < 3; a++)
                if (low[a] >= max[a] - Touch || high[a] <= min[a] + Touch) return false;
            return true;
        }

        static void Tell(GameObject to, GameObject other)
        {
            foreach (var script in to.components.OfType<MonoBehaviour>())
                Engine.Call(script, "OnCollisionEnter", new Collision { gameObject = other });
        }
    }
}
