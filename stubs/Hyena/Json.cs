// Stand-in for Hyena.Json: JSON objects and arrays as dictionaries and lists, read and written through System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Hyena.Json
{
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString ()
        {
            return Serializer.Serialize (this);
        }
    }

    public class JsonArray : List<object>
    {
        public override string ToString ()
        {
            return Serializer.Serialize (this);
        }
    }

    public static class Serializer
    {
        public static string Serialize (object value)
        {
            return JsonSerializer.Serialize (value);
        }
    }

    public class Deserializer
    {
        readonly string input;

        public Deserializer (string input)
        {
            this.input = input;
        }

        public object Deserialize ()
        {
            using (var document = JsonDocument.Parse (input))
                return Convert (document.RootElement);
        }

        static object Convert (JsonElement element)
        {
            switch (element.ValueKind) {
            case JsonValueKind.Object:
                var obj = new JsonObject ();
                foreach (var property in element.EnumerateObject ())
                    obj [property.Name] = Convert (property.Value);
                return obj;
            case JsonValueKind.Array:
                var array = new JsonArray ();
                foreach (var item in element.EnumerateArray ())
                    array.Add (Convert (item));
                return array;
            case JsonValueKind.String:
                return element.GetString ();
            case JsonValueKind.Number:
                long l;
                if (element.TryGetInt64 (out l))
                    return l < Int32.MinValue || l > Int32.MaxValue ? (object) l : (object) (int) l;
                return element.GetDouble ();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
            }
        }
    }
}
