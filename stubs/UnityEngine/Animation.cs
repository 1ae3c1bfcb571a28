// Stand-in for Unity's Animation, AnimationState and AnimationClip: they keep state only; Play finishes at once.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationClip : Object
    {
        public float length;
        public float frameRate = 60f;
        public WrapMode wrapMode;
    }

    /// One clip's playing state inside an Animation.
    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float speed = 1f;
        public float time;
        public float weight;
        public bool enabled;
        public int layer;
        public WrapMode wrapMode;

        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
        public float normalizedSpeed
        {
            get { return length > 0f ? speed / length : 0f; }
            set { speed = value * length; }
        }
    }

    /// Plays nothing: Play and CrossFade run the clip to its end at once, so isPlaying is false afterwards.
    public class Animation : Behaviour, IEnumerable
    {
        private AnimationClip m_Clip = new AnimationClip();
        private readonly List<AnimationState> m_States = new List<AnimationState>();

        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public bool animatePhysics;

        /// The default clip (a blank one when the scene names none).
        public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool isPlaying { get { return false; } }

        public AnimationState this[string name] { get { return GetState(name, true); } }

        private AnimationState GetState(string name, bool create)
        {
            if (name == null) name = m_Clip != null ? m_Clip.name : "";
            foreach (AnimationState s in m_States)
                if (s.name == name) return s;
            if (!create) return null;
            AnimationClip c = m_Clip != null && m_Clip.name == name ? m_Clip : new AnimationClip { name = name };
            AnimationState st = new AnimationState { clip = c, name = name, wrapMode = wrapMode };
            m_States.Add(st);
            return st;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = GetState(newName, true);
            s.clip = clip;
        }
        public void RemoveClip(string clipName) { m_States.Remove(GetState(clipName, false)); }
        public int GetClipCount() { return m_States.Count; }

        public bool Play() { return Play(null); }
        public bool Play(PlayMode mode) { return Play(null); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = GetState(animation, true);
            s.time = s.length;
            s.enabled = false;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
        public AnimationState PlayQueued(string animation) { Play(animation); return GetState(animation, true); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
        public void Blend(string animation) { }
        public void Blend(string animation, float targetWeight) { }
        public void Blend(string animation, float targetWeight, float fadeLength) { }

        public bool IsPlaying(string name) { return false; }
        public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { AnimationState s = GetState(name, false); if (s != null) { s.enabled = false; s.time = 0f; } }
        public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
        public void Rewind(string name) { AnimationState s = GetState(name, false); if (s != null) s.time = 0f; }
        public void Sample() { }

        public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
    }
}
