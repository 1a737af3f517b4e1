// Stand-in for JsonFx.Json, written here: a shim that hands the work to System.Text.Json. An
// object's public properties are written as JSON and read back into a new object.
using System.IO;
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonWriterSettings
    {
        public bool PrettyPrint { get; set; }
    }

    public class JsonWriter
    {
        readonly TextWriter output;

        public JsonWriter(TextWriter output)
        {
            this.output = output;
            Settings = new JsonWriterSettings();
        }

        public JsonWriterSettings Settings { get; private set; }

        public void Write(object value)
        {
            output.Write(JsonSerializer.Serialize(value, value.GetType(), new JsonSerializerOptions { WriteIndented = Settings.PrettyPrint }));
        }
    }

    public class JsonReader
    {
        public static T Deserialize<T>(string value) { return JsonSerializer.Deserialize<T>(value); }
    }
}
