// Stand-in for UnityEngine.QualitySettings (Unity 4): the current quality level, a plain value.
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int level = 1;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }
}
