/*
 * Reads a string table: a JSON object of key to text. A value that is not a string is kept as its
 * JSON text, and a null value as null. A body that is not a JSON object throws FormatException.
 */
using System;
using System.Collections.Generic;
using Elravan.Utils;

namespace Elravan.Locale
{
    public static class JsonLocaleParser
    {
        public static Dictionary<string, string> ParseStrings(string json, JsonSerializer serializer)
        {
            var table = serializer.Deserialize(json) as Dictionary<string, object>;
            if (table == null)
            {
                throw new FormatException("Locale strings must be a JSON object");
            }
            var strings = new Dictionary<string, string>();
            foreach (var pair in table)
            {
                strings[pair.Key] = pair.Value == null ? null : pair.Value as string ?? serializer.Serialize(pair.Value);
            }
            return strings;
        }
    }
}
