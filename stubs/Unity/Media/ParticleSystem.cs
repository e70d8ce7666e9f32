// Stand-in for the Unity engine's ParticleSystem: settings are kept; nothing is emitted, so a
// system holds no particles and counts as stopped.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public float startSize;
        }

        public float startSize = 1f;

        public bool isStopped { get { return true; } }
        public int particleCount { get { return 0; } }

        public int GetParticles(Particle[] particles) { return 0; }
        public void SetParticles(Particle[] particles, int size) { }
    }
}
