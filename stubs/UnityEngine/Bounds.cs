// Stand-in for the game engine's API (UnityEngine), headless.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }

        public void Encapsulate(Vector3 p)
        {
            Vector3 lo = Vector3.Min(min, p), hi = Vector3.Max(max, p);
            center = (lo + hi) * 0.5f;
            extents = (hi - lo) * 0.5f;
        }

        // Slab test; distance along the ray to the entry point (0 when the origin is inside).
        public bool IntersectRay(Ray ray, out float distance)
        {
            float tmin = 0f, tmax = float.PositiveInfinity;
            Vector3 lo = min, hi = max;
            for (int i = 0; i < 3; i++)
            {
                float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
                float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                float a = i == 0 ? lo.x : i == 1 ? lo.y : lo.z;
                float b = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                if (System.Math.Abs(d) < 1e-8f)
                {
                    if (o < a || o > b)
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (a - o) / d, t2 = (b - o) / d;
                if (t1 > t2)
                {
                    float t = t1;
                    t1 = t2;
                    t2 = t;
                }
                tmin = System.Math.Max(tmin, t1);
                tmax = System.Math.Min(tmax, t2);
                if (tmin > tmax)
                {
                    distance = 0f;
                    return false;
                }
            }
            distance = tmin;
            return true;
        }
    }
}
