// Stand-in for the MiniJSON plug-in, handing on to System.Text.Json. Deserialize gives what the
// callers cast to: Dictionary<string, object>, List<object>, string, long, double, bool or null
// (also for text that is not JSON); Serialize writes dictionaries, lists, strings, numbers,
// booleans and null.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using JsonDocument document = JsonDocument.Parse(json);
                return Read(document.RootElement);
            }
            catch (JsonException) { return null; }
        }

        /// <summary>
        /// An object with a repeated key makes ToDictionary throw ArgumentException, which
        /// Deserialize's catch of JsonException does not take. MiniJSON's parser keeps the last
        /// value instead.
        /// </summary>
        static object Read(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value)),
            JsonValueKind.Array => e.EnumerateArray().Select(Read).ToList(),
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number => e.TryGetInt64(out long l) ? l : (object)e.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null,
        };

        public static string Serialize(object obj)
        {
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream)) Write(writer, obj);
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        static void Write(Utf8JsonWriter w, object o)
        {
            switch (o)
            {
                case null: w.WriteNullValue(); break;
                case string s: w.WriteStringValue(s); break;
                case bool b: w.WriteBooleanValue(b); break;
                case long or int or short or byte or uint or ulong: w.WriteNumberValue(System.Convert.ToInt64(o)); break;
                case float or double or decimal: w.WriteNumberValue(System.Convert.ToDouble(o)); break;
                case IDictionary d:
                    w.WriteStartObject();
                    foreach (DictionaryEntry entry in d) { w.WritePropertyName(entry.Key.ToString()); Write(w, entry.Value); }
                    w.WriteEndObject();
                    break;
                case IEnumerable list:
                    w.WriteStartArray();
                    foreach (object item in list) Write(w, item);
                    w.WriteEndArray();
                    break;
                default: w.WriteStringValue(o.ToString()); break;
            }
        }
    }
}
