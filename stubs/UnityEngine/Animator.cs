// Stand-in for UnityEngine.Animator (Unity 4 Mecanim): integer parameters kept by name; no controller runs, so no state is ever entered.
using System.Collections.Generic;
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();

        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { int v; ints.TryGetValue(name, out v); return v; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public bool IsInTransition(int layerIndex) { return false; }
    }
}
