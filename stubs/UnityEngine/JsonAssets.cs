// Stand-in for Unity's asset files (Unity engine): builds prefabs, ScriptableObjects and other assets from their JSON form.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    internal static class JsonAssets
    {
        private static readonly JsonDocumentOptions s_Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        internal static JsonElement Parse(string json)
        {
            using (JsonDocument d = JsonDocument.Parse(json, s_Options)) return d.RootElement.Clone();
        }

        internal static GameObject ParsePrefab(string json) { return ParsePrefab(Parse(json), "GameObject"); }

        /// <summary>One asset from its JSON: a prefab (GameObject), a ScriptableObject, a TextAsset or another asset type; requested narrows it.</summary>
        internal static Object ParseAsset(JsonElement v, Type requested, string defaultName)
        {
            if (v.ValueKind == JsonValueKind.String && requested != null && requested.Name == "TextAsset")
                return MakeText(v.GetString(), defaultName);
            if (v.ValueKind != JsonValueKind.Object) return null;
            Type t = null;
            if (v.TryGetProperty("type", out JsonElement te) && te.ValueKind == JsonValueKind.String)
            {
                t = JsonFiller.FindType(te.GetString(), typeof(Object));
                if (t == null) { Debug.LogWarning("Unknown asset type " + te.GetString()); return null; }
            }
            bool prefabShape = v.TryGetProperty("components", out _) || v.TryGetProperty("children", out _);
            if (t == typeof(GameObject) || (t == null && (prefabShape || requested == null || requested == typeof(Object)
                || requested == typeof(GameObject) || typeof(Component).IsAssignableFrom(requested))))
            {
                GameObject go = ParsePrefab(v, defaultName);
                if (requested != null && typeof(Component).IsAssignableFrom(requested)) return go.GetComponent(requested);
                return go;
            }
            if (t != null && typeof(Component).IsAssignableFrom(t))
            {
                FrameLoop.s_CreatingAsset++;
                try
                {
                    GameObject go = new GameObject(defaultName, true);
                    Component c = go.AddComponentSilently(t);
                    JsonFiller.Fill(c, v, go);
                    Placeholders.FillTree(go);
                    return requested == typeof(GameObject) ? (Object)go : c;
                }
                finally { FrameLoop.s_CreatingAsset--; }
            }
            if (t == null) t = requested;
            if (t == null || t.IsAbstract) return null;
            Object o = (Object)ObjectCloner.NewInstance(t);
            o.name = defaultName;
            JsonFiller.Fill(o, v, null);
            JsonFiller.Complete(o, 0);
            if (v.TryGetProperty("name", out JsonElement ne) && ne.ValueKind == JsonValueKind.String) o.name = ne.GetString();
            if (o is ScriptableObject so) FrameLoop.CallAwake(so);
            return o;
        }

        internal static Object MakeText(string text, string name)
        {
            Type t = JsonFiller.FindType("TextAsset", typeof(Object));
            Object o = (Object)ObjectCloner.NewInstance(t);
            o.name = name;
            JsonFiller.Fill(o, Parse(JsonSerializer.Serialize(new Dictionary<string, string> { { "text", text } })), null);
            return o;
        }

        /// <summary>A prefab: {"name","active","tag","layer","localPosition"...,"components":[{"type",fields}],"children":[...]}.</summary>
        internal static GameObject ParsePrefab(JsonElement v, string defaultName)
        {
            FrameLoop.s_CreatingAsset++;
            try
            {
                List<KeyValuePair<Component, JsonElement>> fills = new List<KeyValuePair<Component, JsonElement>>();
                GameObject root = Build(v, defaultName, null, fills);
                foreach (KeyValuePair<Component, JsonElement> p in fills) JsonFiller.Fill(p.Key, p.Value, p.Key.gameObject);
                Placeholders.FillTree(root);
                return root;
            }
            finally { FrameLoop.s_CreatingAsset--; }
        }

        private static GameObject Build(JsonElement v, string defaultName, Transform parent, List<KeyValuePair<Component, JsonElement>> fills)
        {
            string name = v.TryGetProperty("name", out JsonElement ne) && ne.ValueKind == JsonValueKind.String ? ne.GetString() : defaultName;
            GameObject go = new GameObject(name, true);
            go.m_Unwritten = true;
            if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
            foreach (JsonProperty p in v.EnumerateObject())
            {
                switch (p.Name)
                {
                    case "active": go.m_ActiveSelf = p.Value.ValueKind != JsonValueKind.False; break;
                    case "tag": go.tag = p.Value.GetString(); break;
                    case "layer":
                        // Unity's NameToLayer returns -1 for a name the project has not set up.
                        // The LayerMask stub instead hands the name the next free number, so any
                        // layer name gives a valid layer until 32 names are taken.
                        go.layer = p.Value.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(p.Value.GetString()) : p.Value.GetInt32(); break;
                    case "localPosition": case "localScale": case "localEulerAngles": case "position":
                        fills.Add(new KeyValuePair<Component, JsonElement>(go.transform, Parse("{\"" + p.Name + "\":" + p.Value.GetRawText() + "}"))); break;
                }
            }
            if (v.TryGetProperty("components", out JsonElement comps) && comps.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement ce in comps.EnumerateArray())
                {
                    string tn = ce.ValueKind == JsonValueKind.String ? ce.GetString()
                        : ce.TryGetProperty("type", out JsonElement te) ? te.GetString() : null;
                    Type t = tn != null ? JsonFiller.FindType(tn, typeof(Component)) : null;
                    if (t == null) { Debug.LogWarning("Prefab " + name + ": unknown component " + tn); continue; }
                    Component c = t == typeof(Transform) ? go.transform : go.AddComponentSilently(t);
                    if (ce.ValueKind == JsonValueKind.Object)
                    {
                        if (ce.TryGetProperty("enabled", out JsonElement en))
                        {
                            if (c is Behaviour b) b.m_Enabled = en.ValueKind != JsonValueKind.False;
                            else if (c is Collider col) col.m_Enabled = en.ValueKind != JsonValueKind.False;
                        }
                        fills.Add(new KeyValuePair<Component, JsonElement>(c, ce));
                    }
                }
            }
            if (v.TryGetProperty("children", out JsonElement children) && children.ValueKind == JsonValueKind.Array)
                foreach (JsonElement ch in children.EnumerateArray()) Build(ch, "GameObject", go.transform, fills);
            return go;
        }

        /// <summary>A serialized reference: a path inside the prefab, else a Resources path; or an inline asset.</summary>
        internal static Object Reference(JsonElement v, Type type, GameObject owner)
        {
            Object found = null;
            if (v.ValueKind == JsonValueKind.String)
            {
                string path = v.GetString();
                Transform root = owner != null ? owner.transform.root : null;
                if (root != null)
                {
                    Transform t = path == "" || path == "." ? root : root.Find(path, false);
                    if (t != null) found = t.gameObject;
                }
                if (found == null) found = Resources.Load(path, typeof(Component).IsAssignableFrom(type) ? typeof(GameObject) : type);
                // not written in the prefab nor under Resources: a blank child the code may reach there
                if (found == null && root != null) found = root.Find(path)?.gameObject;
            }
            else if (v.ValueKind == JsonValueKind.Object)
            {
                if (owner != null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                    && !v.TryGetProperty("components", out _) && !v.TryGetProperty("type", out _))
                {
                    // inline fields of a component: a child carrying it, filled from them
                    GameObject child = new GameObject(type.Name, owner.m_IsAsset);
                    child.transform.m_Parent = owner.transform; owner.transform.m_Children.Add(child.transform);
                    Component c = child.AddComponentSilently(type);
                    JsonFiller.Fill(c, v, child);
                    return c;
                }
                found = ParseAsset(v, type == typeof(Object) ? null : type, type.Name);
            }
            return Narrow(found, type);
        }

        internal static Object Narrow(Object found, Type type)
        {
            if ((object)found == null) return null;
            if (type.IsInstanceOfType(found)) return found;
            GameObject go = found as GameObject ?? (found as Component)?.gameObject;
            if (go != null)
            {
                if (type == typeof(GameObject)) return go;
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            }
            return null;
        }
    }
}
