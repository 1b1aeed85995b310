// Stand-in for the engine's PlayerPrefs: string, int and float values, kept in a JSON file under persistentDataPath
// (written by Save and on quit).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Entry { public string t { get; set; } public string s { get; set; } public int i { get; set; } public float f { get; set; } }

        static Dictionary<string, Entry> s_Values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, Entry> Values
        {
            get
            {
                if (s_Values == null)
                    s_Values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, Entry>()
                        : new Dictionary<string, Entry>();
                return s_Values;
            }
        }

        static Entry Get(string key, string type) { Entry e; return Values.TryGetValue(key, out e) && e.t == type ? e : null; }

        public static void SetString(string key, string value) { Values[key] = new Entry { t = "s", s = value ?? "" }; }
        public static void SetInt(string key, int value) { Values[key] = new Entry { t = "i", i = value }; }
        public static void SetFloat(string key, float value) { Values[key] = new Entry { t = "f", f = value }; }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { Entry e = Get(key, "s"); return e != null ? e.s : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { Entry e = Get(key, "i"); return e != null ? e.i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { Entry e = Get(key, "f"); return e != null ? e.f : defaultValue; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

        internal static void Reset() { s_Values = null; if (File.Exists(FilePath)) File.Delete(FilePath); }
    }
}
