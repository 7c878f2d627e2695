// Stand-in for the game engine's API (UnityEngine), headless: colliders as world-space boxes, rays and trigger contacts.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool enabledFlag = true;
        public bool isTrigger;

        public bool enabled
        {
            get { return enabledFlag; }
            set { enabledFlag = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if (r != null)
                        return r;
                }
                return null;
            }
        }

        // The collider's shape in its own space, as a box.
        internal virtual Bounds LocalBox
        {
            get { return new Bounds(Vector3.zero, Vector3.one); }
        }

        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBox;
                Vector3 lo = local.min, hi = local.max;
                Bounds world = new Bounds(transform.TransformPoint(lo), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
                return world;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Bounds LocalBox
        {
            get { return new Bounds(center, size); }
        }
    }

    // Marks an object that moves by itself: its colliders get trigger contacts.
    public class Rigidbody : Component
    {
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Enabled()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in World.Objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.enabled && !col.destroyed)
                            list.Add(col);
            return list;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Enabled())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.bounds.IntersectRay(ray, out float d) || d > distance || (found && d >= hitInfo.distance))
                    continue;
                found = true;
                hitInfo.collider = c;
                hitInfo.distance = d;
                hitInfo.point = ray.GetPoint(d);
                // The normal is just the reversed ray direction, since only the bounding box is
                // hit, while Unity returns the surface normal of the collider struck.
                hitInfo.normal = -ray.direction;
            }
            return found;
        }

        public static bool Raycast(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray, out RaycastHit hit, distance, layerMask);
        }

        internal static void Reset()
        {
            touching.Clear();
        }

        // One fixed step: a trigger, or a collider with a rigidbody, that starts to overlap another tells both objects.
        internal static void Step()
        {
            List<Collider> all = Enabled();
            List<Bounds> boxes = all.ConvertAll(c => c.bounds);
            List<Rigidbody> bodies = all.ConvertAll(c => c.attachedRigidbody);
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // A trigger pair counts here even with no rigidbody on either side, whereas
                    // Unity needs a rigidbody on one of them for trigger messages.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger || bodies[i] != null || bodies[j] != null) || (bodies[i] != null && bodies[i] == bodies[j]))
                        continue;
                    if (!Overlap(boxes[i], boxes[j]))
                        continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                        entered.Add((a, b));
                }
            touching.Clear();
            touching.UnionWith(now);
            foreach ((Collider a, Collider b) in entered)
            {
                Tell(a, b);
                Tell(b, a);
            }
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 alo = a.min, ahi = a.max, blo = b.min, bhi = b.max;
            return alo.x < bhi.x && ahi.x > blo.x && alo.y < bhi.y && ahi.y > blo.y && alo.z < bhi.z && ahi.z > blo.z;
        }

        static void Tell(Collider self, Collider other)
        {
            if (!self || !other || !self.gameObject.activeInHierarchy)
                return;
            // Only OnTriggerEnter is sent, even for two solid colliders, while Unity adds
            // OnTriggerStay and OnTriggerExit, and solid contacts get OnCollisionEnter instead.
            World.SendMessage(self.gameObject, "OnTriggerEnter", other);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
                World.SendMessage(body.gameObject, "OnTriggerEnter", other);
        }
    }
}
