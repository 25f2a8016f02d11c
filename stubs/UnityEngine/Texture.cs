// Stand-in for UnityEngine.Texture (Unity 4): an image's size; no pixels are shown.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }
}
