// Stand-in for UnityEngine.MonoBehaviour (Unity 4): scripts, their messages, coroutines and Invoke timers.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        internal void Sync()
        {
            if (destroyed || go == null) return;
            bool act = go.activeInHierarchy;
            if (act && !awoken)
            {
                awoken = true;
                EngineLoop.Call(this, "Awake", false, null);
                act = !destroyed && go.activeInHierarchy;
            }
            bool want = act && en && !destroyed;
            if (want && !live) { live = true; EngineLoop.Call(this, "OnEnable", false, null); }
            else if (!want && live) { live = false; EngineLoop.Call(this, "OnDisable", false, null); }
            if (!act) EngineLoop.StopRoutines(this, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator e = EngineLoop.Result(this, methodName, value != null, value) as IEnumerator;
            if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return EngineLoop.StartRoutine(this, e, methodName);
        }

        public void StopCoroutine(string methodName) { EngineLoop.StopRoutines(this, methodName); }
        public void StopAllCoroutines() { EngineLoop.StopRoutines(this, null); }

        /// <summary>
        /// Unity's MonoBehaviour also has Invoke, CancelInvoke and IsInvoking; this stub has only
        /// InvokeRepeating.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.invokes.Add((this, methodName, Time.time + time, repeatRate)); }
    }
}
