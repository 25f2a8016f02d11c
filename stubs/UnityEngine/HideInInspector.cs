// Stand-in for UnityEngine.HideInInspector (Unity 4): marks a public field the inspector does not show.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class HideInInspector : System.Attribute
    {
    }
}
