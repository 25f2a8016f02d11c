// Stand-in for UnityEngine.Physics (Unity 4): ray and sphere queries against the bounds of the enabled colliders of active objects; gravity.
using System.Collections.Generic;
namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (Collider c in EngineParts.All<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) yield return c;
        }

        /// <summary>
        /// Tests each collider's axis-aligned bounds, not its shape, so a ray can hit the empty
        /// corners of a sphere or capsule that Unity would miss.
        /// </summary>
        internal static bool Cast(Ray ray, float distance, int layerMask, Transform ignoreRoot, out RaycastHit hit)
        {
            hit = new RaycastHit();
            bool found = false;
            Vector3 o = ray.origin, d = ray.direction;
            foreach (Collider c in Colliders(layerMask))
            {
                if (ignoreRoot != null && c.transform.root == ignoreRoot) continue;
                Bounds b = c.bounds;
                Vector3 min = b.min, max = b.max;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = 0;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Mathf.Abs(d[i]) < 1e-8f) { miss = o[i] < min[i] || o[i] > max[i]; continue; }
                    float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > near) { near = t1; axis = i; }
                    if (t2 < far) far = t2;
                    miss = near > far;
                }
                if (miss || near < 0f || near > distance || (found && near >= hit.distance)) continue;
                Vector3 n = Vector3.zero;
                n[axis] = d[axis] > 0f ? -1f : 1f;
                hit = new RaycastHit { point = o + d * near, normal = n, distance = near, collider = c };
                found = true;
            }
            return found;
        }

        public static bool Raycast(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Cast(ray, distance, layerMask, null, out hit);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray, distance, layerMask, null, out hitInfo);
        }

        /// <summary>
        /// Measures distance to each collider's bounds rather than to its shape as Unity does, so
        /// rounded colliders are reached sooner.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                Vector3 min = b.min, max = b.max, p = position;
                Vector3 q = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
                if ((q - p).sqrMagnitude <= radius * radius) list.Add(c);
            }
            return list.ToArray();
        }
    }
}
