// Stand-in for Unity's AudioSource, AudioClip and AudioListener: they keep their settings and play no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        public int samples;
        public int channels = 1;
        public int frequency = 44100;
        public bool isReadyToPlay { get { return true; } }
    }

    /// Plays nothing: isPlaying stays false.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        public bool ignoreListenerVolume;
        public float time;
        public int priority = 128;
        public float panStereo;

        public bool isPlaying { get { return false; } }

        public void Play() { }
        public void Play(ulong delay) { }
        public void PlayDelayed(float delay) { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { time = 0f; }
        public void Pause() { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
