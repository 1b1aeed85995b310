/*
 * The framework's JSON reader and writer, over JsonFx.
 */
using JsonFx.Json;

namespace Elravan.Utils
{
    /// <summary>
    /// Instance wrapper over JsonFx's static reader and writer, so callers hold an object rather
    /// than calling JsonFx directly.
    /// </summary>
    public class JsonSerializer
    {
        /// <summary>
        /// Untyped read: the result's shape is whatever JsonFx's reader builds from the JSON given.
        /// </summary>
        public object Deserialize(string json)
        {
            return JsonReader.Deserialize(json);
        }

        public T Deserialize<T>(string json)
        {
            return JsonReader.Deserialize<T>(json);
        }

        public string Serialize(object value)
        {
            return JsonWriter.Serialize(value);
        }
    }
}
