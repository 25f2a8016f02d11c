// Stand-in for UnityEngine.SphereCollider (Unity 4): a sphere shape by center and radius.
namespace UnityEngine
{
    public sealed class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * (2f * radius); } }
    }
}
