// Stand-in for UnityEngine.ParticleEmitter (Unity 4 legacy particles): whether it emits; no particles exist.
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }
}
