/*
 * Stands in for JsonFx 1.x (JsonFx.Json.JsonWriter), built on System.Text.Json's writer. Writes
 * compact JSON as 1.x does: dictionaries as objects, other enumerables as arrays, enums by name
 * (or JsonName), dates as ISO 8601 text, and other objects member by member under their JSON
 * names, nulls included.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        private const int MaxDepth = 64;

        private static readonly JsonWriterOptions Options = new JsonWriterOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            SkipValidation = true
        };

        public static string Serialize(object value)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream, Options))
                {
                    Write(writer, value, 0);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static void Write(Utf8JsonWriter writer, object value, int depth)
        {
            // The stub stops at a nesting depth of 64 and throws InvalidOperationException, where
            // JsonFx 1.x's writer stops at its MaxDepth setting (25 by default) and throws
            // JsonSerializationException.
            if (depth > MaxDepth)
            {
                throw new InvalidOperationException("JsonWriter: object graph is too deep (a cycle?)");
            }

            if (value == null || value is DBNull)
            {
                writer.WriteNullValue();
                return;
            }

            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.String:
                case TypeCode.Char:
                    writer.WriteStringValue(value.ToString());
                    return;
                case TypeCode.Boolean:
                    writer.WriteBooleanValue((bool)value);
                    return;
                case TypeCode.DateTime:
                    writer.WriteStringValue(((DateTime)value).ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.FFFFFFF'Z'", CultureInfo.InvariantCulture));
                    return;
            }

            if (value is Enum)
            {
                writer.WriteStringValue(JsonNameAttribute.GetJsonName(value) ?? value.ToString());
                return;
            }

            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                    return;
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                    writer.WriteNumberValue(Convert.ToUInt64(value, CultureInfo.InvariantCulture));
                    return;
                case TypeCode.Single:
                    var f = (float)value;
                    if (float.IsNaN(f) || float.IsInfinity(f)) writer.WriteNullValue();
                    else writer.WriteNumberValue(f);
                    return;
                case TypeCode.Double:
                    var d = (double)value;
                    if (double.IsNaN(d) || double.IsInfinity(d)) writer.WriteNullValue();
                    else writer.WriteNumberValue(d);
                    return;
                case TypeCode.Decimal:
                    writer.WriteNumberValue((decimal)value);
                    return;
            }

            if (value is Guid || value is Uri || value is TimeSpan || value is Version)
            {
                writer.WriteStringValue(Convert.ToString(value, CultureInfo.InvariantCulture));
                return;
            }

            var dictionary = value as IDictionary;
            if (dictionary != null)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in dictionary)
                {
                    writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                    Write(writer, entry.Value, depth + 1);
                }
                writer.WriteEndObject();
                return;
            }

            var items = value as IEnumerable;
            if (items != null)
            {
                writer.WriteStartArray();
                foreach (var item in items)
                {
                    Write(writer, item, depth + 1);
                }
                writer.WriteEndArray();
                return;
            }

            writer.WriteStartObject();
            foreach (var member in JsonMembers.Of(value.GetType()))
            {
                writer.WritePropertyName(member.Name);
                Write(writer, member.Get(value), depth + 1);
            }
            writer.WriteEndObject();
        }
    }
}
