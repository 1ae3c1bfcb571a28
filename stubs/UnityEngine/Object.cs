// Stand-in for UnityEngine.Object (Unity engine): names, cloning, destruction and the "destroyed equals null" rule.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name;
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name ?? ""; }
            set { m_Name = value; }
        }

        private static int s_NextId;
        /// <summary>
        /// Ids here count up from 1; in Unity, objects made at runtime get negative instance ids.
        /// </summary>
        private readonly int m_Id = System.Threading.Interlocked.Increment(ref s_NextId);

        /// <summary>A number per object, in order of creation.</summary>
        public int GetInstanceID() { return m_Id; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_Destroyed;
            bool bNull = (object)b == null || b.m_Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object u ? this == u : (o == null && m_Destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) { return ObjectCloner.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return ObjectCloner.Clone(original, position, rotation); }

        public static void Destroy(Object obj) { FrameLoop.DestroyLater(obj, 0f); }
        public static void Destroy(Object obj, float t) { FrameLoop.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { FrameLoop.DestroyNow(obj); }
        /// <summary>
        /// The flag is ignored here; in Unity, destroying an asset without allowDestroyingAssets
        /// set is refused with an error.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { FrameLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) { FrameLoop.KeepOnLoad(target); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindObjectsOfType(type)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return FrameLoop.FindObjects(type).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> l = FrameLoop.FindObjects(typeof(T));
            T[] a = new T[l.Count];
            for (int i = 0; i < a.Length; i++) a[i] = (T)l[i];
            return a;
        }

        internal virtual void OnDestroyInternal() { }
    }
}
