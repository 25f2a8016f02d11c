// Stand-in for UnityEngine.BoxCollider (Unity 4): a box shape by center and size.
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }
}
