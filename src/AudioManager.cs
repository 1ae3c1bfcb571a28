using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music, sound effects and girl voices. Music and effects each have their
/// own volume; voices play at the effect volume times their own scale.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    /// <summary>
    /// Sound of a bullet hitting an enemy.
    /// </summary>
    public AudioClip EnemyHitClip;

    /// <summary>
    /// Folder under Resources that music and named effects are loaded from.
    /// </summary>
    private const string soundPath = "Sound/";

    /// <summary>
    /// Shortest gap between two enemy hit sounds, so a burst of hits plays once.
    /// </summary>
    private const float enemyHitInterval = 0.1f;

    private AudioSource bgmSource;
    private AudioSource effectSource;
    private AudioSource voiceSource;
    private List<AudioSource> repeatSources = new List<AudioSource>();

    private float bgmVolume = 1f;
    private float effectVolume = 1f;
    private float lastEnemyHitTime = -1f;

    public float BackGroundMusicVolume
    {
        get { return bgmVolume; }
        set
        {
            bgmVolume = value;
            BGMSource.volume = value;
        }
    }

    /// <summary>
    /// Also changes the effects that repeat now.
    /// </summary>
    public float SoundEffectVolume
    {
        get { return effectVolume; }
        set
        {
            effectVolume = value;
            for (int i = 0; i < repeatSources.Count; i++)
            {
                repeatSources[i].volume = value;
            }
        }
    }

    private AudioSource BGMSource
    {
        get
        {
            if (bgmSource == null)
            {
                bgmSource = gameObject.AddComponent<AudioSource>();
                bgmSource.loop = true;
                bgmSource.volume = bgmVolume;
            }
            return bgmSource;
        }
    }

    private AudioSource EffectSource
    {
        get
        {
            if (effectSource == null)
            {
                effectSource = gameObject.AddComponent<AudioSource>();
            }
            return effectSource;
        }
    }

    private AudioSource VoiceSource
    {
        get
        {
            if (voiceSource == null)
            {
                voiceSource = gameObject.AddComponent<AudioSource>();
            }
            return voiceSource;
        }
    }

    /// <summary>
    /// The music source; its clip is the music playing now.
    /// </summary>
    public AudioSource GetAudioSource()
    {
        return BGMSource;
    }

    /// <summary>
    /// Loops the named music. The same music already playing goes on without restarting.
    /// </summary>
    public void playBGM(AudioClipName clipName)
    {
        if (clipName == null || string.IsNullOrEmpty(clipName.clipName))
        {
            return;
        }
        AudioSource source = BGMSource;
        if (source.clip != null && source.clip.name == clipName.clipName && source.isPlaying)
        {
            return;
        }
        AudioClip clip = LoadClip(clipName.clipName);
        if (clip == null)
        {
            DebugEx.LogError("no bgm : " + clipName.clipName);
            return;
        }
        source.Stop();
        source.clip = clip;
        source.loop = true;
        source.volume = bgmVolume;
        source.Play();
    }

    public void stopBGM()
    {
        BGMSource.Stop();
    }

    public void playSoundEffect(AudioClip clip, float volume = 1f)
    {
        if (clip == null)
        {
            return;
        }
        EffectSource.PlayOneShot(clip, volume * effectVolume);
    }

    public void playSoundEffect(string clipName)
    {
        if (string.IsNullOrEmpty(clipName))
        {
            return;
        }
        playSoundEffect(LoadClip(clipName), 1f);
    }

    public void playSoundEffect(AudioClipName clipName)
    {
        if (clipName == null)
        {
            return;
        }
        playSoundEffect(clipName.clipName);
    }

    /// <summary>
    /// Loops the clip on a source of its own until StopSoundEffect is called with the source
    /// returned here.
    /// </summary>
    public AudioSource PlaySoundEffectRepeat(AudioClip clip)
    {
        if (clip == null)
        {
            return null;
        }
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = true;
        source.volume = effectVolume;
        source.Play();
        repeatSources.Add(source);
        return source;
    }

    public void StopSoundEffect(AudioSource source)
    {
        if (source == null)
        {
            return;
        }
        source.Stop();
        repeatSources.Remove(source);
        Object.Destroy(source);
    }

    /// <summary>
    /// A new voice cuts off the one still speaking.
    /// </summary>
    public void playVoiceSound(AudioClip clip, float volume)
    {
        if (clip == null)
        {
            return;
        }
        AudioSource source = VoiceSource;
        source.Stop();
        source.clip = clip;
        source.volume = Mathf.Clamp01(volume * effectVolume);
        source.Play();
    }

    public void PlayEnemyHitClip()
    {
        if (lastEnemyHitTime >= 0f && Time.time - lastEnemyHitTime < enemyHitInterval)
        {
            return;
        }
        lastEnemyHitTime = Time.time;
        playSoundEffect(EnemyHitClip, 1f);
    }

    private AudioClip LoadClip(string clipName)
    {
        return Resources.Load(soundPath + clipName) as AudioClip;
    }

    // Suffixes of a girl's voice files, one per situation (ResourceManager.LoadVoice).
    public static string TouchVoicePostFix() { return "_touch"; }
    public static string HitVoicePostFix() { return "_hit"; }
    public static string GameOverVoicePostFix() { return "_gameover"; }
    public static string MissionClearVoicePostFix() { return "_clear"; }
    public static string CrashEnemyVoicePostFix() { return "_crash"; }
    public static string AttackSkillVoicePostFix() { return "_attack"; }
    public static string SupportSkillVoicePostFix() { return "_support"; }
    public static string RecoverySkillVoicePostFix() { return "_recovery"; }
}
