// Stand-in for UnityEngine.Animation (Unity 4): named clip states that play, cross-fade and stop; time advances each frame, nothing moves.
using System.Collections.Generic;
namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        public WrapMode wrapMode;

        public Animation() { EngineParts.Ensure(); }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in states) if (s.name == name) return s;
                // An unknown name makes a new state here, where Unity returns null.
                AnimationClip c = new AnimationClip();
                c.name = name;
                return Add(c, name);
            }
        }

        AnimationState Add(AnimationClip c, string name)
        {
            states.RemoveAll(s => s.name == name);
            AnimationState st = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode };
            states.Add(st);
            return st;
        }

        public bool isPlaying { get { return states.Exists(s => s.enabled); } }
        public bool IsPlaying(string name) { foreach (AnimationState s in states) if (s.name == name) return s.enabled; return false; }

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState st = this[animation];
            foreach (AnimationState s in states) if (s != st && (mode == PlayMode.StopAll || s.layer == st.layer)) Stop(s);
            st.enabled = true;
            st.weight = 1f;
            // Always true here, where Unity returns false for a name with no clip.
            return true;
        }

        /// <summary>
        /// Ignores fadeLength and switches at once, where Unity blends over that time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }

        static void Stop(AnimationState s) { s.enabled = false; s.time = 0f; s.weight = 0f; }
        public void Stop() { foreach (AnimationState s in states) Stop(s); }
        public void Stop(string name) { foreach (AnimationState s in states) if (s.name == name) Stop(s); }
        public void Sample() { }

        public void AddClip(AnimationClip clip, string newName) { Add(clip, newName); }

        internal void Tick(float dt)
        {
            foreach (AnimationState s in states.ToArray())
            {
                if (!s.enabled) continue;
                WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
                bool once = w != WrapMode.Loop && w != WrapMode.PingPong && w != WrapMode.ClampForever;
                if (once && (s.speed >= 0f ? s.time >= s.length : s.time < 0f)) { Stop(s); continue; }
                s.time += dt * s.speed;
            }
        }
    }
}
