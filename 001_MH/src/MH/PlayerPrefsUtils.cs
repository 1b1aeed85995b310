/*
 * Keeps a set of strings in one PlayerPrefs entry, separated by commas.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MH
{
    public static class PlayerPrefsUtils
    {
        private const char Separator = ',';

        private static List<string> GetStringArray(string key)
        {
            // A missing key reads as an empty string, which Split turns into one empty entry; the
            // filter drops it, so the list is empty. For "a,,b" it drops the middle entry and
            // gives a and b.
            return PlayerPrefs.GetString(key, string.Empty)
                .Split(Separator)
                .Where(v => v.Length > 0)
                .ToList();
        }

        private static void SetStringArray(string key, List<string> values)
        {
            PlayerPrefs.SetString(key, string.Join(Separator.ToString(), values.ToArray()));
            // Save writes the change to storage right away.
            PlayerPrefs.Save();
        }

        public static bool HasValueInStringArray(string key, string value)
        {
            return GetStringArray(key).Contains(value);
        }

        public static void AddToStringArray(string key, string value)
        {
            var values = GetStringArray(key);
            // A value already present is not added again and nothing is written, so the stored
            // list keeps no duplicates.
            if (!values.Contains(value))
            {
                values.Add(value);
                SetStringArray(key, values);
            }
        }

        public static void RemoveFromStringArray(string key, string value)
        {
            var values = GetStringArray(key);
            // Remove takes out the first match; the list is written only when one was found.
            if (values.Remove(value))
            {
                SetStringArray(key, values);
            }
        }
    }
}
