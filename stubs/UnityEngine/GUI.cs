// Stand-in for UnityEngine.GUI (Unity 4): immediate-mode GUI; nothing is drawn and no button is pressed.
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, Texture image, GUIStyle style) { return false; }
    }
}
