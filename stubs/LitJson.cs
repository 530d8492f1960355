// Stand-in for LitJson: JsonMapper.ToObject and JsonData, the parsing handed to System.Text.Json.
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        readonly JsonElement element;
        internal JsonData(JsonElement element) { this.element = element; }

        public JsonData this[string key] { get { return new JsonData(element.GetProperty(key)); } }
        public JsonData this[int index] { get { return new JsonData(element[index]); } }
        public int Count
        {
            get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : element.EnumerateObject().Count(); }
        }
        /// <summary>
        /// Objects and arrays give their raw JSON text here, unlike LitJson, which gives a fixed
        /// type label.
        /// </summary>
        public override string ToString() { return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText(); }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json) { return new JsonData(JsonDocument.Parse(json).RootElement.Clone()); }
    }

    static class ObjectCount
    {
        public static int Count(this JsonElement.ObjectEnumerator e) { int n = 0; foreach (var _ in e) n++; return n; }
    }
}
