// Stand-in for UnityEngine.CharacterController (Unity 4): an upright capsule that Move shifts; a downward move stops on a collider below it.
namespace UnityEngine
{
    public sealed class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public bool isGrounded { get; private set; }

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius); } }

        /// <summary>
        /// Only downward moves stop on colliders here; Unity also blocks and slides sideways and
        /// upward moves.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Transform t = transform;
            CollisionFlags flags = CollisionFlags.None;
            isGrounded = false;
            if (motion.y < 0f)
            {
                Bounds b = bounds;
                float foot = b.center.y - b.min.y;
                RaycastHit hit;
                if (Physics.Cast(new Ray(b.center + new Vector3(motion.x, 0f, motion.z), Vector3.down), foot - motion.y, Physics.DefaultRaycastLayers, t.root, out hit))
                {
                    motion.y = -(hit.distance - foot);
                    flags = CollisionFlags.Below;
                    isGrounded = true;
                }
            }
            t.position += motion;
            return flags;
        }
    }
}
