// Stand-in for JsonFx.Json (JsonReader, JsonWriter, JsonDeserializationException): reading and
// writing are handed on to System.Text.Json. Objects read as Hashtable, arrays as object[],
// integral numbers as Int32 (larger ones Int64), other numbers as Double.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonDeserializationException : Exception
    {
        public JsonDeserializationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class JsonReader
    {
        readonly string input;

        public JsonReader(string input)
        {
            this.input = input;
        }

        public JsonReader(TextReader input)
        {
            this.input = input.ReadToEnd();
        }

        public object Deserialize()
        {
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(input ?? "", options))
                {
                    return Convert(doc.RootElement);
                }
            }
            catch (JsonException e)
            {
                throw new JsonDeserializationException(e.Message, e);
            }
        }

        /// <summary>
        /// This only casts what Deserialize parsed, so T must be one of the types it returns
        /// (Hashtable, object[], string, int, long, double, bool); JsonFx instead builds a T from
        /// the JSON, filling its fields and properties.
        /// </summary>
        public T Deserialize<T>()
        {
            return (T)Deserialize();
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Hashtable h = new Hashtable();
                    foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Convert(p.Value);
                    return h;
                case JsonValueKind.Array:
                    ArrayList list = new ArrayList();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                    return list.ToArray();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    string raw = e.GetRawText();
                    bool integral = raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0;
                    int i;
                    long l;
                    if (integral && e.TryGetInt32(out i)) return i;
                    if (integral && e.TryGetInt64(out l)) return l;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }

    public class JsonWriter : IDisposable
    {
        readonly TextWriter output;

        public JsonWriter(TextWriter output)
        {
            this.output = output;
        }

        public JsonWriter(StringBuilder output) : this(new StringWriter(output))
        {
        }

        public void Write(object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
                {
                    WriteValue(writer, value);
                }
                output.Write(Encoding.UTF8.GetString(stream.ToArray()));
                output.Flush();
            }
        }

        static void WriteValue(Utf8JsonWriter w, object value)
        {
            if (value == null) { w.WriteNullValue(); return; }
            if (value is string) { w.WriteStringValue((string)value); return; }
            if (value is bool) { w.WriteBooleanValue((bool)value); return; }
            if (value is int || value is long || value is short || value is byte) { w.WriteNumberValue(System.Convert.ToInt64(value)); return; }
            if (value is float) { w.WriteNumberValue((float)value); return; }
            if (value is double) { w.WriteNumberValue((double)value); return; }
            if (value is IDictionary)
            {
                w.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    w.WritePropertyName(entry.Key.ToString());
                    WriteValue(w, entry.Value);
                }
                w.WriteEndObject();
                return;
            }
            if (value is IEnumerable)
            {
                w.WriteStartArray();
                foreach (object item in (IEnumerable)value) WriteValue(w, item);
                w.WriteEndArray();
                return;
            }
            // Any other value, such as a decimal, an unsigned number or a plain object, is written
            // as its ToString text in quotes; JsonFx writes numbers as numbers and an object as a
            // JSON object of its public members.
            w.WriteStringValue(value.ToString());
        }

        public void Dispose()
        {
            output.Flush();
        }
    }
}
