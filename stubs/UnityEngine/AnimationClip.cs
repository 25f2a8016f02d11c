// Stand-in for UnityEngine.AnimationClip (Unity 4): a clip's name, length and wrap mode; no curves.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public WrapMode wrapMode;
    }
}
