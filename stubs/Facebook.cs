// Placeholder for the Facebook SDK for Unity (sign-in), which cannot be had here. InAppController
// names Facebook.Unity and calls none of its members; a namespace exists only with a type in it.
// FriendsManager calls the SDK's JSON reader, Facebook.MiniJSON.Json.Deserialize, written here from
// that one caller on System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
    public static class FB { }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        /// <summary>Objects come back as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;.</summary>
        public static object Deserialize(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
                return ToObject(document.RootElement);
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                        dict[property.Name] = ToObject(property.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                        list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return element.GetBoolean();
                default:
                    return null;
            }
        }
    }
}
