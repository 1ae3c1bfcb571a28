// Stand-in for UnityEngine.AssetBundle (Unity engine): a bundle file is one JSON object of asset name -> asset.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, JsonElement> m_Json = new Dictionary<string, JsonElement>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> m_Order = new List<string>();
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal AssetBundle(JsonElement root)
        {
            foreach (JsonProperty p in root.EnumerateObject())
            {
                if (!m_Json.ContainsKey(p.Name)) m_Order.Add(p.Name);
                m_Json[p.Name] = p.Value;
            }
        }

        /// <summary>Reads bundle bytes (UTF-8 JSON); null when they are not a bundle.</summary>
        internal static AssetBundle FromBytes(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0) return null;
            try
            {
                JsonElement root = JsonAssets.Parse(Encoding.UTF8.GetString(bytes));
                return root.ValueKind == JsonValueKind.Object ? new AssetBundle(root) : null;
            }
            catch (JsonException) { return null; }
        }

        public Object mainAsset
        {
            // Here the main asset is the entry named mainAsset, else the first entry in file
            // order; in Unity it is the asset chosen as main when the bundle was built.
            get { return m_Order.Count == 0 ? null : Load(m_Json.ContainsKey("mainAsset") ? "mainAsset" : m_Order[0]); }
        }

        public bool Contains(string name) { return name != null && m_Json.ContainsKey(name); }

        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type)
        {
            if (m_Destroyed || name == null || !m_Json.TryGetValue(name, out JsonElement v)) return null;
            if (!m_Loaded.TryGetValue(name, out Object asset))
            {
                asset = JsonAssets.ParseAsset(v, type == typeof(Object) ? null : type, name);
                m_Loaded[name] = asset;
            }
            return JsonAssets.Narrow(asset, type ?? typeof(Object));
        }
        public T Load<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }

        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(Load(name, type)); }

        public Object[] LoadAll() { return LoadAll(typeof(Object)); }
        public Object[] LoadAll(Type type)
        {
            List<Object> l = new List<Object>();
            foreach (string n in m_Order)
            {
                Object o = Load(n, type);
                if ((object)o != null) l.Add(o);
            }
            return l.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in m_Loaded.Values) if ((object)o != null) FrameLoop.DestroyNow(o);
            m_Loaded.Clear();
            m_Destroyed = true;
        }
    }
}
