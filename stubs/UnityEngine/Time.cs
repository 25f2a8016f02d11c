// Stand-in for UnityEngine.Time (Unity 4): game time, advanced one fixed step (times timeScale) per frame by the loop.
namespace UnityEngine
{
    public sealed class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
