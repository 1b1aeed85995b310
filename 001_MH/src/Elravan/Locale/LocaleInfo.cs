/*
 * One supported language: its English name, its name in itself, and the short code that names
 * its string file and is saved as the player's choice.
 */
using JsonFx.Json;

namespace Elravan.Locale
{
    public class LocaleInfo
    {
        [JsonName("name")]
        public string Name { get; set; }

        [JsonName("native")]
        public string Native { get; set; }

        [JsonName("shortcut")]
        public string Shortcut { get; set; }
    }
}
