// Stand-in for the engine's Screen, SystemInfo, Input and QualitySettings: a fixed desktop screen with no input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }


    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static float dpi { get { return 160f; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Headless"; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string deviceUniqueIdentifier { get { return "headless-" + Environment.MachineName.ToLowerInvariant(); } }
        public static string graphicsDeviceVersion { get { return "Null"; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static int graphicsShaderLevel { get { return 30; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    public static class QualitySettings
    {
        static int s_Level = 2;
        public static int GetQualityLevel() { return s_Level; }
        public static void SetQualityLevel(int index) { s_Level = index; }
        /// <summary>
        /// applyExpensiveChanges is ignored; only the stored level changes, and no settings are
        /// applied as in Unity.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = index; }
    }
}
