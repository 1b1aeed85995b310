/*
 * The UI strings of the current language and the list of supported languages. AddStrings merges
 * a table into the strings, a later value replacing an earlier one for the same key. TryGet
 * returns the key itself when it has no string, so a missing text shows its key instead of
 * nothing; with arguments the string is a format whose {0}, {1}... take them. SetCurrent takes the
 * saved language when it is supported, else the default one when it is, else the first supported.
 */
using System.Collections.Generic;

namespace Elravan.Locale
{
    public static class Locale
    {
        private static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();
        private static List<LocaleInfo> _supported = new List<LocaleInfo>();

        public static LocaleInfo Current { get; private set; }

        public static List<LocaleInfo> Supported
        {
            get { return _supported; }
        }

        public static void SetSupported(List<LocaleInfo> supported)
        {
            _supported = supported ?? new List<LocaleInfo>();
        }

        public static void SetCurrent(string saved, string defaultShortcut)
        {
            Current = Find(saved) ?? Find(defaultShortcut) ?? (_supported.Count > 0 ? _supported[0] : null);
        }

        public static void AddStrings(Dictionary<string, string> strings)
        {
            if (strings == null)
            {
                return;
            }
            foreach (var pair in strings)
            {
                _strings[pair.Key] = pair.Value;
            }
        }

        public static bool ContainsKey(string key)
        {
            return key != null && _strings.ContainsKey(key);
        }

        public static string TryGet(string key)
        {
            string value;
            if (key != null && _strings.TryGetValue(key, out value) && value != null)
            {
                return value;
            }
            return key;
        }

        public static string TryGet(string key, params object[] args)
        {
            string format = TryGet(key);
            if (format == null || args == null || args.Length == 0)
            {
                return format;
            }
            return string.Format(format, args);
        }

        public static void Uninit()
        {
            _strings.Clear();
            _supported = new List<LocaleInfo>();
            Current = null;
        }

        private static LocaleInfo Find(string shortcut)
        {
            if (string.IsNullOrEmpty(shortcut))
            {
                return null;
            }
            return _supported.Find(l => l.Shortcut == shortcut);
        }
    }
}
