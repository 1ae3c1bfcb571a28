// Stand-in for Unity's serialized-data loader (Unity engine): fills objects from JSON by reflection, as Unity fills public and [SerializeField] fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class JsonFiller
    {
        private static readonly Dictionary<string, Type[]> s_Types = new Dictionary<string, Type[]>();

        /// <summary>The type of that name (short or full) among the loaded assemblies, preferring one that derives from baseType.</summary>
        internal static Type FindType(string name, Type baseType)
        {
            Type[] all;
            lock (s_Types)
            {
                if (!s_Types.TryGetValue(name, out all))
                {
                    all = Search(name);
                    // the game's assembly may not be loaded yet when data is read before any of its code ran
                    if (all.Length == 0 && LoadReferenced()) all = Search(name);
                    // a name not found yet may come with an assembly loaded later
                    if (all.Length > 0) s_Types[name] = all;
                }
            }
            foreach (Type t in all) if (baseType == null || baseType.IsAssignableFrom(t)) return t;
            return null;
        }

        private static Type[] Search(string name)
        {
            List<Type> l = new List<Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) continue;
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
                foreach (Type t in ts)
                    if (t != null && (t.Name == name || t.FullName == name)) l.Add(t);
            }
            return l.ToArray();
        }

        /// <summary>Loads the assemblies that the loaded ones name and that are not loaded yet; true if any was.</summary>
        private static bool LoadReferenced()
        {
            HashSet<string> loaded = new HashSet<string>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) loaded.Add(a.GetName().Name);
            bool any = false;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                {
                    if (!loaded.Add(r.Name)) continue;
                    try { Assembly.Load(r); any = true; } catch (Exception) { }
                }
            return any;
        }

        /// <summary>Fills target's serialized fields from the JSON object's members of the same names.</summary>
        internal static void Fill(object target, JsonElement json, GameObject owner)
        {
            if (json.ValueKind != JsonValueKind.Object) return;
            Type type = target.GetType();
            List<FieldInfo> fields = ObjectCloner.SerializedFields(type);
            foreach (JsonProperty p in json.EnumerateObject())
            {
                if ((p.Name == "type" || p.Name == "enabled" || p.Name == "name") && target is Object) continue;
                FieldInfo f = fields.Find(x => x.Name == p.Name);
                if (f != null)
                {
                    f.SetValue(target, Convert(p.Value, f.FieldType, f.GetValue(target), owner));
                    continue;
                }
                // Unity's serializer sets fields only and never calls property setters. This stub
                // falls back to a writable, non-indexed property of the JSON name, then to any
                // non-readonly instance field, serialized or not, so data can reach members Unity
                // would leave untouched.
                PropertyInfo pi = type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (pi != null && pi.CanWrite && pi.GetIndexParameters().Length == 0)
                    pi.SetValue(target, Convert(p.Value, pi.PropertyType, null, owner));
                else
                {
                    FieldInfo any = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (any != null && !any.IsInitOnly) any.SetValue(target, Convert(p.Value, any.FieldType, any.GetValue(target), owner));
                }
            }
        }

        internal static object Convert(JsonElement v, Type type, object current, GameObject owner)
        {
            if (v.ValueKind == JsonValueKind.Null || v.ValueKind == JsonValueKind.Undefined)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            // Unity's serializer does not store Nullable fields; this stub fills one as its
            // underlying type.
            Type under = Nullable.GetUnderlyingType(type);
            if (under != null) return Convert(v, under, null, owner);
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type.IsEnum)
            {
                if (v.ValueKind == JsonValueKind.String)
                {
                    string s = v.GetString();
                    if (long.TryParse(s, out long n)) return Enum.ToObject(type, n);
                    return Enum.Parse(type, s, true);
                }
                return Enum.ToObject(type, v.GetInt64());
            }
            if (type == typeof(bool))
            {
                if (v.ValueKind == JsonValueKind.True) return true;
                if (v.ValueKind == JsonValueKind.False) return false;
                if (v.ValueKind == JsonValueKind.Number) return v.GetDouble() != 0;
                return bool.Parse(v.GetString());
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                if (v.ValueKind == JsonValueKind.String)
                    return System.Convert.ChangeType(double.Parse(v.GetString(), CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
                if (type == typeof(long)) return v.GetInt64();
                if (type == typeof(ulong)) return v.GetUInt64();
                return System.Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
            }
            if (typeof(Object).IsAssignableFrom(type)) return JsonAssets.Reference(v, type, owner);
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                if (v.ValueKind != JsonValueKind.Array) return Array.CreateInstance(et, 0);
                Array a = Array.CreateInstance(et, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray()) a.SetValue(Convert(e, et, null, owner), i++);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList l = (IList)Activator.CreateInstance(type);
                if (v.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement e in v.EnumerateArray()) l.Add(Convert(e, et, null, owner));
                return l;
            }
            // Unity's serializer does not store Dictionary fields. This stub fills one from a JSON
            // object, turning each member name into a key: as is for string keys, by
            // case-insensitive name for enum keys, otherwise through ChangeType.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>) && v.ValueKind == JsonValueKind.Object)
            {
                Type[] ga = type.GetGenericArguments();
                IDictionary d = (IDictionary)Activator.CreateInstance(type);
                foreach (JsonProperty p in v.EnumerateObject())
                {
                    object key = ga[0] == typeof(string) ? p.Name : ga[0].IsEnum ? Enum.Parse(ga[0], p.Name, true)
                        : System.Convert.ChangeType(p.Name, ga[0], CultureInfo.InvariantCulture);
                    d[key] = Convert(p.Value, ga[1], null, owner);
                }
                return d;
            }
            if (type == typeof(object)) return v.Clone();
            // a struct or [Serializable] class
            object target = current != null && !type.IsValueType ? current : ObjectCloner.NewInstance(type);
            if (v.ValueKind == JsonValueKind.Array)
            {
                // [x, y, z] for a value type: its fields in order
                FieldInfo[] fs = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray())
                {
                    if (i >= fs.Length) break;
                    fs[i].SetValue(target, Convert(e, fs[i].FieldType, null, owner));
                    i++;
                }
                return target;
            }
            if (type.Namespace == "UnityEngine" && type.IsValueType)
            {
                foreach (JsonProperty p in v.EnumerateObject())
                {
                    FieldInfo f = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f != null) f.SetValue(target, Convert(p.Value, f.FieldType, null, owner));
                }
                return target;
            }
            Fill(target, v, owner);
            Complete(target, 0);
            return target;
        }

        /// <summary>As Unity's serializer leaves no serialized field null: "" for strings, empty arrays and lists,
        /// new instances of [Serializable] classes (to Unity's depth of 7).</summary>
        internal static void Complete(object target, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in ObjectCloner.SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                if (typeof(Object).IsAssignableFrom(t) || f.GetValue(target) != null) continue;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType) f.SetValue(target, Activator.CreateInstance(t));
                else if (!t.IsValueType && !t.IsPrimitive)
                {
                    object o;
                    try { o = ObjectCloner.NewInstance(t); } catch (Exception) { continue; }
                    f.SetValue(target, o);
                    Complete(o, depth + 1);
                }
            }
        }
    }
}
