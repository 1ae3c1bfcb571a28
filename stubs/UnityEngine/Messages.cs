// Stand-in for Unity's script messaging (Unity engine): finds a script's method by name, public or not, and calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>The methods of that name on the type or its bases, nearest first.</summary>
        private static MethodInfo[] Find(Type type, string name)
        {
            if (s_Cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            List<MethodInfo> l = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) l.Add(m);
            found = l.ToArray();
            s_Cache[(type, name)] = found;
            return found;
        }

        internal static bool Has(Type type, string name) { return Find(type, name).Length > 0; }

        private static MethodInfo Pick(Type type, string name, object value, bool hasValue)
        {
            MethodInfo[] ms = Find(type, name);
            if (hasValue)
            {
                foreach (MethodInfo m in ms)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
                }
            }
            foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) return m;
            foreach (MethodInfo m in ms) if (m.GetParameters().Length == 1) return m;
            return null;
        }

        /// <summary>Calls the named method on one script; an IEnumerator result runs as its coroutine when startRoutine.</summary>
        internal static object CallOn(Object target, string name, object value, bool hasValue, bool startRoutine)
        {
            MethodInfo m = Pick(target.GetType(), name, value, hasValue);
            if (m == null) return null;
            object r = Invoke(target, m, value);
            if (startRoutine && r is IEnumerator e && target is MonoBehaviour mb) FrameLoop.StartRoutine(mb, e, name);
            return r;
        }

        private static object Invoke(Object target, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args;
            if (ps.Length == 0) args = null;
            else
            {
                object v = value;
                Type pt = ps[0].ParameterType;
                if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
                else if (v != null && !pt.IsInstanceOfType(v))
                {
                    try { v = Convert.ChangeType(v, pt); } catch { v = pt.IsValueType ? Activator.CreateInstance(pt) : null; }
                }
                args = new[] { v };
            }
            try { return m.Invoke(target, args); }
            catch (Exception e) { FrameLoop.Report(e); return null; }
        }

        /// <summary>Unity's own messages (Awake, Start, Update...): an IEnumerator Start runs as a coroutine.</summary>
        internal static void CallLifecycle(Object target, string name)
        {
            CallOn(target, name, null, false, true);
        }

        /// <summary>SendMessage to every script of go; false when none has the method.</summary>
        internal static bool Send(GameObject go, string name, object value, bool hasValue)
        {
            // Unity's SendMessage by default logs an error when no script has the method; here the
            // caller only gets false back.
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                if (Pick(c.GetType(), name, value, hasValue) == null) continue;
                any = true;
                CallOn(c, name, value, hasValue, true);
            }
            return any;
        }
    }
}
