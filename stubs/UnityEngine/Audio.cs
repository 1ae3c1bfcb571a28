// Stand-in for Unity's AudioSource and AudioClip: they keep their settings and play no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    /// Plays nothing: isPlaying stays false.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public float time;

        public bool isPlaying { get { return false; } }

        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { time = 0f; }
    }
}
