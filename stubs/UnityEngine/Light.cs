// Stand-in for UnityEngine.Light (Unity 4): a light's colour and intensity; nothing is lit.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }
}
