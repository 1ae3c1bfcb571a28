// Stand-in for Unity's AnimationCurve, Keyframe and WrapMode: keys evaluated by cubic Hermite interpolation.
using System;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        /// The keys in time order (serialized as "keys").
        public Keyframe[] keys = new Keyframe[0];
        public WrapMode preWrapMode = WrapMode.ClampForever;
        public WrapMode postWrapMode = WrapMode.ClampForever;

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = (Keyframe[])keys.Clone(); Sort(); }

        public int length { get { return keys == null ? 0 : keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        /// <summary>
        /// Always inserts the key, even at a time that already has one; Unity's AddKey adds nothing
        /// in that case and returns -1.
        /// </summary>
        public int AddKey(Keyframe key)
        {
            Keyframe[] k = new Keyframe[length + 1];
            if (length > 0) Array.Copy(keys, k, length);
            k[length] = key;
            keys = k;
            Sort();
            return Array.IndexOf(keys, key);
        }

        private void Sort() { Array.Sort(keys, (a, b) => a.time.CompareTo(b.time)); }

        public float Evaluate(float time)
        {
            if (length == 0) return 0f;
            Keyframe first = keys[0], last = keys[length - 1];
            if (length == 1) return first.value;
            float span = last.time - first.time;
            if (time < first.time) time = Wrap(time, first.time, span, preWrapMode);
            else if (time > last.time) time = Wrap(time, first.time, span, postWrapMode);

            int i = 0;
            while (i < length - 2 && time > keys[i + 1].time) i++;
            Keyframe k0 = keys[i], k1 = keys[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float s = Mathf.Clamp01((time - k0.time) / dt);
            float s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value
                 + (s3 - 2f * s2 + s) * dt * k0.outTangent
                 + (-2f * s3 + 3f * s2) * k1.value
                 + (s3 - s2) * dt * k1.inTangent;
        }

        private static float Wrap(float time, float start, float span, WrapMode mode)
        {
            if (span <= 0f) return start;
            if (mode == WrapMode.Loop) return start + Mathf.Repeat(time - start, span);
            if (mode == WrapMode.PingPong) return start + Mathf.PingPong(time - start, span);
            return Mathf.Clamp(time, start, start + span);
        }
    }
}
