// Stand-in for UnityEngine.SerializeField (Unity 4): marks a private field the scene fills.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute
    {
    }
}
