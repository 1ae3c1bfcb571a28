// Stand-in for UnityEngine.Resources (Unity engine): assets read from <data root>/Resources/<path>.json.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>The asset at path (a prefab, ScriptableObject, TextAsset...); null when there is none or it is of another type.
        /// Missing textures, sounds and materials are blank placeholders.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            Object asset = LoadFile(path);
            if ((object)asset == null)
            {
                string tn = type.Name;
                // Unity's Resources.Load returns null for any missing asset, these types included.
                if (tn == "Texture" || tn == "Texture2D" || tn == "AudioClip" || tn == "Material")
                {
                    asset = Placeholders.Make(null, Path.GetFileName(path), type, 0);
                    s_Cache[path] = asset;
                }
                return asset;
            }
            return JsonAssets.Narrow(asset, type);
        }

        private static Object LoadFile(string path)
        {
            if (path == null) return null;
            if (s_Cache.TryGetValue(path, out Object cached) && (object)cached != null && !cached.m_Destroyed) return cached;
            string file = Path.Combine(Application.dataPath, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            Object asset;
            try { asset = JsonAssets.ParseAsset(JsonAssets.Parse(File.ReadAllText(file)), null, Path.GetFileName(path)); }
            catch (Exception e) { Debug.LogError("Resources.Load(" + path + "): " + e.Message); return null; }
            s_Cache[path] = asset;
            return asset;
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        /// <summary>
        /// Load runs at once, inside this call. Unity loads in the background, and the request
        /// finishes on a later frame.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(Load(path, type)); }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] r = new T[all.Length];
            for (int i = 0; i < r.Length; i++) r[i] = (T)all[i];
            return r;
        }
        public static Object[] LoadAll(string path, Type type)
        {
            List<Object> l = new List<Object>();
            string dir = Path.Combine(Application.dataPath, "Resources", path);
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "*.json"))
                {
                    Object o = Load((path.Length > 0 ? path.TrimEnd('/') + "/" : "") + Path.GetFileNameWithoutExtension(f), type);
                    if ((object)o != null) l.Add(o);
                }
            return l.ToArray();
        }

        /// <summary>
        /// Unloads nothing and leaves the cache as it is. Unity's call unloads assets that nothing
        /// references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(null); }
    }
}
