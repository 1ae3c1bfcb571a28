// Stand-in for Unity's Instantiate (Unity engine): copies a GameObject tree and its scripts' serialized fields, references into the tree remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) { return Clone(original, position, rotation, false); }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, bool keepName)
        {
            if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy;
                if (original is ScriptableObject)
                {
                    copy = (Object)Activator.CreateInstance(original.GetType(), true);
                    CopyFields(original, copy, new Dictionary<Object, Object>());
                }
                else copy = (Object)MemberwiseCloneOf(original);
                copy.m_Destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(srcGo, null, map);
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)p.Value, map);
            root.name = keepName ? srcGo.name : srcGo.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            FrameLoop.WakeOrDefer(root);
            return original is GameObject ? root : map[original];
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Unwritten = src.m_Unwritten;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component nc = go.AddComponentSilently(c.GetType());
                if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                map[c] = nc;
            }
            foreach (Transform ch in src.transform.m_Children) CloneTree(ch.m_GameObject, go.transform, map);
            return go;
        }

        private static object MemberwiseCloneOf(object o)
        {
            MethodInfo m = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            return m.Invoke(o, null);
        }

        /// <summary>The fields Unity serializes on a type: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
        internal static List<FieldInfo> SerializedFields(Type type) { return SerializedFields(type, false); }

        /// <summary>With allOfStandIns, a stand-in's (this assembly's) fields all count, so that a clone keeps its state.</summary>
        internal static List<FieldInfo> SerializedFields(Type type, bool allOfStandIns)
        {
            Dictionary<Type, List<FieldInfo>> cache = allOfStandIns ? s_AllFields : s_Fields;
            lock (cache)
            {
                if (cache.TryGetValue(type, out List<FieldInfo> l)) return l;
                l = new List<FieldInfo>();
                Stack<Type> chain = new Stack<Type>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                     && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType) chain.Push(t);
                foreach (Type t in chain)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsLiteral) continue;
                        if (allOfStandIns && t.Assembly == typeof(Object).Assembly) { l.Add(f); continue; }
                        if (f.IsInitOnly || f.IsNotSerialized || f.Name.Contains("<")) continue;
                        if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null) continue;
                        if (!Serializable(f.FieldType)) continue;
                        l.Add(f);
                    }
                cache[type] = l;
                return l;
            }
        }
        private static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();
        private static readonly Dictionary<Type, List<FieldInfo>> s_AllFields = new Dictionary<Type, List<FieldInfo>>();

        internal static object NewInstance(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays and lists of arrays or lists pass this test here, but Unity does not
            // serialize jagged arrays or nested lists.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType || t.IsPointer) return false;
            if (t.Namespace == "UnityEngine") return true;
            return t.IsSerializable || t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType(), true))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, 0));
        }

        private static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out Object m) ? m : uo;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || !Serializable(t)) return v;
            if (depth > 7) return null;
            if (v is Array a)
            {
                Type et = t.GetElementType();
                Array na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), et, map, depth + 1), i);
                return na;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in list) nl.Add(CopyValue(e, et, map, depth + 1));
                return nl;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine") return v;
            object copy = t.IsValueType ? MemberwiseCloneOf(v) : NewInstance(t);
            CopyNested(v, copy, map, depth + 1);
            return copy;
        }

        private static void CopyNested(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
        }
    }
}
