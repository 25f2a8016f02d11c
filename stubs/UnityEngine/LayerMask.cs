// Stand-in for UnityEngine.LayerMask (Unity 4): layer names; the built-in ones, the project's set by the host.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] layers = new string[32];

        static LayerMask()
        {
            layers[0] = "Default"; layers[1] = "TransparentFX"; layers[2] = "Ignore Raycast"; layers[4] = "Water";
        }

        public static int NameToLayer(string layerName) { return layerName == null ? -1 : System.Array.IndexOf(layers, layerName); }

        public static void SetLayerName(int layer, string layerName) { layers[layer] = layerName; }
    }
}
