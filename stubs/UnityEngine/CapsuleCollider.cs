// Stand-in for UnityEngine.CapsuleCollider (Unity 4): an upright capsule shape by center, radius and height.
namespace UnityEngine
{
    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius); } }
    }
}
