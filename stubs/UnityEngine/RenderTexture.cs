// Stand-in for UnityEngine.RenderTexture (Unity 4): a texture a camera would render into.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }
}
