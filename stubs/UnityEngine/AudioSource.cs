// Stand-in for UnityEngine.AudioSource (Unity 4): playing state and volume of a sound source; nothing sounds.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
