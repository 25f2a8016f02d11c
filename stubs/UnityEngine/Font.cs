// Stand-in for UnityEngine.Font (Unity 4): a font asset, held by name only.
namespace UnityEngine
{
    public sealed class Font : Object
    {
    }
}
