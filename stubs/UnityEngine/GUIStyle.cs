// Stand-in for UnityEngine.GUIStyle (Unity 4): a style for GUI calls; holds nothing.
namespace UnityEngine
{
    public class GUIStyle
    {
        public static GUIStyle none { get { return new GUIStyle(); } }
    }
}
