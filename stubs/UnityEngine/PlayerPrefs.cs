// Stand-in for UnityEngine.PlayerPrefs (Unity engine): keys kept in a JSON file (env PLAYERPREFS_FILE, else <data root>/.playerprefs.json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;
        private static bool s_MemoryOnly;

        private static string FilePath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                // Unity keeps these keys in the platform's own store, such as the registry or a
                // plist, not in a JSON file.
                return string.IsNullOrEmpty(env) ? Path.Combine(Application.dataPath, ".playerprefs.json") : env;
            }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (s_MemoryOnly || !File.Exists(FilePath)) return s_Values;
                try
                {
                    using (JsonDocument d = JsonDocument.Parse(File.ReadAllText(FilePath)))
                        foreach (JsonProperty p in d.RootElement.EnumerateObject())
                        {
                            // {"key":{"i":1}} | {"f":1.5} | {"s":"text"}
                            foreach (JsonProperty v in p.Value.EnumerateObject())
                            {
                                if (v.Name == "i") s_Values[p.Name] = v.Value.GetInt32();
                                else if (v.Name == "f") s_Values[p.Name] = v.Value.GetSingle();
                                else s_Values[p.Name] = v.Value.GetString();
                            }
                        }
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + FilePath + ": " + e.Message); }
                return s_Values;
            }
        }

        /// <summary>For FrameLoop.Reset: forget every key and leave the file alone from now on.</summary>
        internal static void ResetInMemory()
        {
            s_Values = new Dictionary<string, object>();
            s_MemoryOnly = true;
        }

        /// <summary>
        /// Every change is written to the file at once, while Unity writes its keys to disk only on
        /// Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            if (s_MemoryOnly || s_Values == null) return;
            Dictionary<string, Dictionary<string, object>> o = new Dictionary<string, Dictionary<string, object>>();
            foreach (KeyValuePair<string, object> p in s_Values)
                o[p.Key] = new Dictionary<string, object> { { p.Value is int ? "i" : p.Value is float ? "f" : "s", p.Value } };
            try { File.WriteAllText(FilePath, JsonSerializer.Serialize(o, new JsonSerializerOptions { WriteIndented = true })); }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot write " + FilePath + ": " + e.Message); }
        }
    }
}
