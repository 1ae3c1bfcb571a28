// Stand-in for SimpleJSON (JSONNode/JSONClass/JSONArray/JSON.Parse): parsing is handed to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// A JSON value. A missing key or index reads as a node with a null Value, so AsInt gives 0 and
    /// the string conversion gives null.
    /// </summary>
    public class JSONNode : IEnumerable
    {
        /// <summary>
        /// The indexers are read-only in this stub; SimpleJSON's indexers can also be assigned to,
        /// which builds or changes the tree.
        /// </summary>
        public virtual JSONNode this[string key] { get { return new JSONNode(); } }
        public virtual JSONNode this[int index] { get { return new JSONNode(); } }
        public virtual int Count { get { return 0; } }
        public virtual string Value { get { return null; } }

        public int AsInt
        {
            get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (int)AsFloat; }
        }

        public float AsFloat
        {
            get { float v; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; }
        }

        public bool AsBool
        {
            get { bool v; return bool.TryParse(Value, out v) ? v : AsInt != 0; }
        }

        public JSONArray AsArray { get { return this as JSONArray; } }
        public JSONClass AsObject { get { return this as JSONClass; } }

        public virtual IEnumerator GetEnumerator() { yield break; }

        /// <summary>
        /// Gives the node's Value here, so an object or array prints as an empty string;
        /// SimpleJSON's ToString writes the node back out as JSON text.
        /// </summary>
        public override string ToString() { return Value; }

        public static implicit operator string(JSONNode node) { return node == null ? null : node.Value; }
        public static implicit operator JSONNode(string s) { return new JSONData(s); }

        internal static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass c = new JSONClass();
                    foreach (JsonProperty p in e.EnumerateObject()) c.items[p.Name] = From(p.Value);
                    return c;
                case JsonValueKind.Array:
                    JSONArray a = new JSONArray();
                    foreach (JsonElement x in e.EnumerateArray()) a.items.Add(From(x));
                    return a;
                case JsonValueKind.String: return new JSONData(e.GetString());
                case JsonValueKind.Null:
                case JsonValueKind.Undefined: return new JSONNode();
                default: return new JSONData(e.GetRawText());
            }
        }
    }

    /// <summary>A string, number or bool, kept as its text.</summary>
    public class JSONData : JSONNode
    {
        private readonly string m_Data;
        public JSONData(string aData) { m_Data = aData; }
        public override string Value { get { return m_Data; } }
    }

    /// <summary>A JSON object; enumerating gives its key/value pairs.</summary>
    public class JSONClass : JSONNode
    {
        internal readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get { JSONNode n; return items.TryGetValue(key, out n) ? n : new JSONNode(); }
        }
        public override int Count { get { return items.Count; } }
        public override string Value { get { return string.Empty; } }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>A JSON array; enumerating gives its elements.</summary>
    public class JSONArray : JSONNode
    {
        internal readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < items.Count ? items[index] : new JSONNode(); }
        }
        public override int Count { get { return items.Count; } }
        public override string Value { get { return string.Empty; } }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public static class JSON
    {
        /// <summary>Parses a JSON text; a text that is not JSON gives null.</summary>
        public static JSONNode Parse(string aJSON)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(aJSON))
                    return JSONNode.From(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
