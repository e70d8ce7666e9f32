// Stand-in for the Unity engine's AudioSource: it keeps its clip, volume and loop flag; nothing
// sounds, so a one-shot play ends at once and only a looping one stays playing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool mPlaying;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying { get { return mPlaying && loop && clip != null; } }

        public void Play() { mPlaying = true; }
        public void Stop() { mPlaying = false; }
    }
}
