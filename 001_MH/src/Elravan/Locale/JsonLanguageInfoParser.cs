/*
 * Reads the list of supported languages: a JSON array of objects with name, native and shortcut.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Elravan.Locale
{
    public static class JsonLanguageInfoParser
    {
        public static List<LocaleInfo> Parse(string json)
        {
            var languages = JsonReader.Deserialize<LocaleInfo[]>(json);
            return languages != null ? new List<LocaleInfo>(languages) : new List<LocaleInfo>();
        }
    }
}
