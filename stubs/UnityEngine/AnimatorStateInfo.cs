// Stand-in for UnityEngine.AnimatorStateInfo (Unity 4): the loop flag and normalized time of an Animator state; with no controller no state has a name.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public bool loop;
        public float normalizedTime;

        public bool IsName(string name) { return false; }
    }
}
