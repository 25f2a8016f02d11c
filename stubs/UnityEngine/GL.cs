// Stand-in for UnityEngine.GL (Unity 4): nothing is drawn.
namespace UnityEngine
{
    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth)
        {
        }
    }
}
