// Stand-in for MiniJSON (Json.Serialize/Deserialize): parsing is handed to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Objects become Dictionary&lt;string,object&gt;, arrays List&lt;object&gt;, integers long,
        /// other numbers double; a text that is not JSON gives null.
        /// </summary>
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                    return ToObject(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> d = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = ToObject(p.Value);
                    return d;
                case JsonValueKind.Array:
                    List<object> l = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) l.Add(ToObject(x));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    long n;
                    if (e.TryGetInt64(out n)) return n;
                    return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        /// <summary>
        /// Writes dictionaries (Hashtable too), lists, strings, bools, numbers and enums (as their
        /// number); any other value is written as its ToString text.
        /// </summary>
        public static string Serialize(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    Write(w, obj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            if (v == null) { w.WriteNullValue(); return; }
            if (v is string s) { w.WriteStringValue(s); return; }
            if (v is bool b) { w.WriteBooleanValue(b); return; }
            if (v is IDictionary dic)
            {
                w.WriteStartObject();
                foreach (DictionaryEntry de in dic)
                {
                    w.WritePropertyName(Convert.ToString(de.Key, CultureInfo.InvariantCulture));
                    Write(w, de.Value);
                }
                w.WriteEndObject();
                return;
            }
            // MiniJSON writes only an IList as an array and any other object as its ToString text.
            // Here any IEnumerable that is not a string or dictionary, such as a HashSet, becomes
            // an array.
            if (v is IEnumerable list)
            {
                w.WriteStartArray();
                foreach (object o in list) Write(w, o);
                w.WriteEndArray();
                return;
            }
            // MiniJSON writes an enum as its name in a string, because it falls through to
            // ToString; this stub writes the enum's number instead.
            if (v is Enum) { w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture)); return; }
            if (v is float f) { w.WriteNumberValue(f); return; }
            if (v is double db) { w.WriteNumberValue(db); return; }
            if (v is decimal dm) { w.WriteNumberValue(dm); return; }
            if (v is ulong ul) { w.WriteNumberValue(ul); return; }
            if (v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint || v is long)
            {
                w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
                return;
            }
            if (v is char c) { w.WriteStringValue(c.ToString()); return; }
            w.WriteStringValue(Convert.ToString(v, CultureInfo.InvariantCulture));
        }
    }
}
