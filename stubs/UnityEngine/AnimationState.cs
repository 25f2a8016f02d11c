// Stand-in for UnityEngine.AnimationState (Unity 4): the play state of one clip of an Animation (time, speed, wrap mode).
namespace UnityEngine
{
    public sealed class AnimationState
    {
        public bool enabled;
        public float weight;
        public WrapMode wrapMode;
        public float time;
        public float speed = 1f;
        public int layer;
        public string name;

        public static implicit operator bool(AnimationState state) { return state != null; }
        public AnimationClip clip;

        public float length { get { return clip.length; } }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }

        public void AddMixingTransform(Transform mix) { }
    }
}
