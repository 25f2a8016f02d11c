// Stand-in for UnityEngine.Collider (Unity 4): an enabled/trigger flag and world bounds from the transform and the shape's local box; Physics tests rays against these bounds.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.zero; } }

        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 c = LocalCenter, e = LocalSize * 0.5f, min = t.TransformPoint(c), max = min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = t.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
                    min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                    max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }
}
