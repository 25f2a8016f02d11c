// Stand-in for UnityEngine.Screen (Unity 4): the screen size, plain values the host may set.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }
}
