// Stand-in for the engine's Application: paths under a temp folder, the platform of a desktop player, level loading
// through the host, and the log callbacks.
using System;
using System.IO;
using UnityEngine.Headless;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }


    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static string s_Persistent;
        static LogCallback s_Handlers;

        public static event LogCallback logMessageReceived { add { s_Handlers += value; } remove { s_Handlers -= value; } }

        static LogCallback s_Registered;

        /// <summary>The older single handler: replaces the one registered before, beside the event's subscribers.</summary>
        public static void RegisterLogCallback(LogCallback handler)
        {
            if (s_Registered != null) s_Handlers -= s_Registered;
            s_Registered = handler;
            if (handler != null) s_Handlers += handler;
        }


        [ThreadStatic] static bool s_InLog;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback h = s_Handlers;
            if (h == null || s_InLog) return;
            s_InLog = true;
            try { h(condition, stackTrace, type); }
            finally { s_InLog = false; }
        }

        /// <summary>A folder of this process under the system temp folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_Persistent == null)
                {
                    // A new folder for each process id, emptied by Reset, so saved data does not
                    // outlive the run as it does under Unity's persistent path.
                    s_Persistent = Path.Combine(Path.GetTempPath(), "mh-headless-" + Environment.ProcessId, "persistent");
                    Directory.CreateDirectory(s_Persistent);
                }
                return s_Persistent;
            }
        }


        /// <summary>
        /// Always a Linux desktop player, and never the editor or a mobile platform on the next two
        /// lines, whatever machine runs it; Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string loadedLevelName { get; private set; } = "";
        public static int loadedLevel { get; private set; }

        internal static void SetLoadedLevel(string name, int index) { loadedLevelName = name; loadedLevel = index; }

        public static void LoadLevel(string name) { Host.RequestLoad(name); }
        public static void LoadLevel(int index) { Host.RequestLoad(Host.SceneName(index) ?? index.ToString()); }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return Host.RequestLoad(Host.SceneName(index) ?? index.ToString()); }

        /// <summary>The URLs the game asked to open, most recent last (nothing is opened).</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static bool isQuitting { get; private set; }

        /// <summary>
        /// This only sends OnApplicationQuit and saves PlayerPrefs, once; the process keeps
        /// running, whereas a Unity player exits.
        /// </summary>
        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            Engine.SendAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }


        internal static void Reset()
        {
            s_Handlers = null; s_Registered = null; isQuitting = false; loadedLevelName = ""; loadedLevel = 0; targetFrameRate = -1;
            if (s_Persistent != null && Directory.Exists(s_Persistent))
            {
                foreach (string f in Directory.GetFiles(s_Persistent)) File.Delete(f);
                foreach (string d in Directory.GetDirectories(s_Persistent)) Directory.Delete(d, true);
            }
        }
    }
}
