// Stand-in for SimpleJSON (SimpleJSON.JSON and JSONNode): a thin read-only wrapper that hands the parsing to
// System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>
        /// Parses JSON text; empty or blank text gives an empty node (whose children are empty and whose Value is
        /// ""). Invalid JSON throws System.Text.Json.JsonException.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return new JSONNode(null);
            }
            return new JSONNode(JsonNode.Parse(aJSON));
        }
    }

    /// <summary>
    /// A node of parsed JSON. A missing key or index gives an empty node rather than null, so lookups chain.
    /// </summary>
    public class JSONNode
    {
        private readonly JsonNode node;

        internal JSONNode(JsonNode node)
        {
            this.node = node;
        }

        /// <summary>A string's text; a number's or boolean's JSON text; "" for null, objects, arrays and missing nodes.</summary>
        public virtual string Value
        {
            get
            {
                JsonValue value = node as JsonValue;
                if (value == null)
                {
                    return string.Empty;
                }
                if (value.GetValueKind() == JsonValueKind.String)
                {
                    return value.GetValue<string>();
                }
                return value.ToJsonString();
            }
        }

        /// <summary>An array's element, or an object's value at that position (in document order).</summary>
        public JSONNode this[int aIndex]
        {
            get
            {
                JsonArray array = node as JsonArray;
                if (array != null)
                {
                    return new JSONNode(aIndex >= 0 && aIndex < array.Count ? array[aIndex] : null);
                }
                JsonObject obj = node as JsonObject;
                if (obj != null && aIndex >= 0)
                {
                    int i = 0;
                    foreach (KeyValuePair<string, JsonNode> pair in obj)
                    {
                        if (i == aIndex)
                        {
                            return new JSONNode(pair.Value);
                        }
                        i++;
                    }
                }
                return new JSONNode(null);
            }
        }

        /// <summary>An object's value for that key.</summary>
        public JSONNode this[string aKey]
        {
            get
            {
                JsonObject obj = node as JsonObject;
                JsonNode child;
                if (obj != null && aKey != null && obj.TryGetPropertyValue(aKey, out child))
                {
                    return new JSONNode(child);
                }
                return new JSONNode(null);
            }
        }
    }
}
