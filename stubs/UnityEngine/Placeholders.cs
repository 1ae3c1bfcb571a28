// Stand-in for the scenes and prefabs that are not here (Unity engine): null serialized references get blank placeholders (not [HideInInspector] ones).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        /// <summary>How many levels of placeholders may carry placeholders of their own.</summary>
        internal const int MaxDepth = 3;
        /// <summary>How many blank elements an unset array of references gets: a scene's fixed rows (tabs, deck slots, stars) are up to six long.</summary>
        internal const int BlankArrayLength = 6;

        internal static void FillTree(GameObject go) { FillTree(go, 0); }

        private static void FillTree(GameObject go, int depth)
        {
            foreach (Transform ch in go.transform.m_Children.ToArray()) FillTree(ch.m_GameObject, depth);
            foreach (Component c in go.m_Components.ToArray())
                if (!(c is Transform)) Fill(c, depth);
        }

        private static void Fill(Component c, int depth)
        {
            foreach (FieldInfo f in ObjectCloner.SerializedFields(c.GetType()))
            {
                // the inspector cannot set a [HideInInspector] field: Unity leaves it as the code sets it
                if (f.IsDefined(typeof(HideInInspector), true)) continue;
                Type ft = f.FieldType;
                if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                {
                    Array a = (Array)f.GetValue(c);
                    if (a == null || a.Length == 0)
                    {
                        a = Array.CreateInstance(ft.GetElementType(), BlankArrayLength);
                        f.SetValue(c, a);
                    }
                    for (int i = 0; i < a.Length; i++)
                        if (a.GetValue(i) == null) a.SetValue(Make(c.gameObject, f.Name + "_" + i, ft.GetElementType(), depth), i);
                    continue;
                }
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
                {
                    if (f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(ft));
                    continue;
                }
                if (!typeof(Object).IsAssignableFrom(ft)) continue;
                if (f.GetValue(c) != null) continue;
                Object p = Make(c.gameObject, f.Name, ft, depth);
                if ((object)p != null) f.SetValue(c, p);
            }
        }

        /// <summary>A blank object of that type: a child GameObject for GameObject, Transform and component types, else a bare asset.</summary>
        internal static Object Make(GameObject owner, string name, Type type, int depth)
        {
            if (type == typeof(Object)) return null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (depth >= MaxDepth || (type != typeof(GameObject) && type.IsAbstract)) return null;
                GameObject child = new GameObject(name, owner.m_IsAsset);
                child.m_Unwritten = true;
                child.transform.m_Parent = owner.transform;
                owner.transform.m_Children.Add(child.transform);
                Object result = child;
                if (type == typeof(Transform)) result = child.transform;
                else if (type != typeof(GameObject)) result = child.AddComponentSilently(type);
                if (depth + 1 < MaxDepth) FillTree(child, depth + 1);
                if (!owner.m_IsAsset) FrameLoop.ActivateTree(child);
                return result;
            }
            if (type.IsAbstract) return null;
            try
            {
                Object o = (Object)ObjectCloner.NewInstance(type);
                o.name = name;
                return o;
            }
            catch (Exception) { return null; }
        }
    }
}
