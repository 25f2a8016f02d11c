// Stand-in for UnityEngine.CollisionFlags (Unity 4): which sides of a CharacterController touched something in its last Move.
namespace UnityEngine
{
    public enum CollisionFlags
    {
        None = 0, Sides = 1, Above = 2, Below = 4
    }
}
