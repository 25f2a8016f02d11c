// Stand-in for UnityEngine.TextureFormat (Unity 4): the pixel format of a texture.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3, RGBA32 = 4, ARGB32 = 5
    }
}
