// Stand-in for Unity's Animation, AnimationState and AnimationClip: they keep state only; Play finishes at once.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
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
        public bool enabled;
        public WrapMode wrapMode;

        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    /// Plays nothing: Play and CrossFade run the clip to its end at once, so isPlaying is false afterwards.
    public class Animation : Behaviour, IEnumerable
    {
        private AnimationClip m_Clip = new AnimationClip();
        private readonly List<AnimationState> m_States = new List<AnimationState>();

        public WrapMode wrapMode;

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

        /// The clip added under that name, or null.
        public AnimationClip GetClip(string name)
        {
            AnimationState s = GetState(name, false);
            if (s != null) return s.clip;
            return m_Clip != null && name != null && m_Clip.name == name ? m_Clip : null;
        }

        public bool Play() { return Play(null); }
        public bool Play(string animation)
        {
            AnimationState s = GetState(animation, true);
            s.time = s.length;
            s.enabled = false;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public bool IsPlaying(string name) { return false; }
        public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { AnimationState s = GetState(name, false); if (s != null) { s.enabled = false; s.time = 0f; } }
        public void Sample() { }

        public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
    }
}
