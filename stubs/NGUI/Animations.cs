// Stand-in for NGUI's ActiveAnimation, AnimationOrTween.Direction and UISpriteAnimation: animations play through the Unity stand-in's Animation (which finishes at once); sprite animations step through the atlas's frames.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

/// <summary>
/// Plays a clip of an Animation forward or in reverse and runs onFinished on the first frame after the
/// clip has stopped (so handlers added just after Play still run).
/// </summary>
public class ActiveAnimation : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    Animation mAnim;
    AnimationOrTween.Direction mLastDirection = AnimationOrTween.Direction.Forward;

    public bool isPlaying { get { return mAnim != null && mAnim.isPlaying; } }

    void Update()
    {
        if (isPlaying) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    public static ActiveAnimation Play(Animation anim, AnimationOrTween.Direction playDirection)
    {
        return Play(anim, null, playDirection);
    }

    /// <summary>Plays clipName (the default clip when null); Toggle plays the other way from last time.</summary>
    public static ActiveAnimation Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection)
    {
        if (anim == null) return null;
        ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
        if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
        if (playDirection == AnimationOrTween.Direction.Toggle)
            playDirection = aa.mLastDirection == AnimationOrTween.Direction.Forward ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward;
        aa.mAnim = anim;
        aa.mLastDirection = playDirection;
        aa.onFinished.Clear();
        if (string.IsNullOrEmpty(clipName)) anim.Play();
        else anim.Play(clipName);
        aa.enabled = true;
        return aa;
    }
}

/// <summary>Shows the atlas sprites whose names start with namePrefix one after another, framesPerSecond a second.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;

    bool mActive = true;
    float mDelta;
    int mIndex;

    public bool isPlaying { get { return mActive; } }

    List<string> Frames(UISprite sprite)
    {
        List<string> names = new List<string>();
        if (sprite == null || sprite.atlas == null) return names;
        foreach (UISpriteData sd in sprite.atlas.spriteList)
            if (sd != null && sd.name.StartsWith(namePrefix ?? "")) names.Add(sd.name);
        names.Sort(System.StringComparer.Ordinal);
        return names;
    }

    void Update()
    {
        if (!mActive || framesPerSecond <= 0) return;
        UISprite sprite = GetComponent<UISprite>();
        List<string> frames = Frames(sprite);
        if (frames.Count < 2) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate)
        {
            mDelta -= rate;
            if (++mIndex >= frames.Count)
            {
                mIndex = 0;
                if (!loop) { mIndex = frames.Count - 1; mActive = false; break; }
            }
        }
        sprite.spriteName = frames[mIndex];
    }

    public void Play() { mActive = true; }
    public void Pause() { mActive = false; }

    /// <summary>Back to the first frame; playing goes on as before.</summary>
    public void ResetToBeginning()
    {
        mIndex = 0;
        mDelta = 0f;
        UISprite sprite = GetComponent<UISprite>();
        List<string> frames = Frames(sprite);
        if (frames.Count > 0) sprite.spriteName = frames[0];
    }
}
