// The host's side of the engine stand-in (not an engine API): scenes built by registered builders, and the frame loop.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Headless
{
    public static class Host
    {
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly List<string> s_Order = new List<string>();
        static string s_AssetsRoot;
        static string s_PendingLoad;
        static AsyncOperation s_PendingOp;

        /// <summary>The seconds one frame advances Time by (before Time.timeScale).</summary>
        public static float FrameStep = 1f / 30f;

        /// <summary>Whether Debug messages are also written to the console (they always reach Application's log callbacks).</summary>
        public static bool LogToConsole = true;

        /// <summary>The game's Assets folder: Resources.Load reads Resources/ under it. Defaults to 001_MH/Assets beside MH.sln.</summary>
        public static string AssetsRoot
        {
            get { return s_AssetsRoot ?? (s_AssetsRoot = FindAssetsRoot()); }
            set { s_AssetsRoot = value; Resources.ClearCache(); }
        }

        static string FindAssetsRoot()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "MH.sln"))) return Path.Combine(d.FullName, "001_MH", "Assets");
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        }

        /// <summary>Registers the code that builds a scene's objects, as the scene file would.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!s_Scenes.ContainsKey(name)) s_Order.Add(name);
            s_Scenes[name] = build;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, runs the scene's builder, wakes the new objects and sends OnLevelWasLoaded.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!s_Scenes.TryGetValue(name, out build)) Debug.LogWarning("Scene '" + name + "' has no builder; loading it empty.");
            Engine.UnloadScene();
            int index = s_Order.IndexOf(name);
            Application.SetLoadedLevel(name, index);
            Time.LevelLoaded();
            if (build != null)
            {
                Engine.s_Deferring = true;
                try { build(); }
                finally { Engine.s_Deferring = false; Engine.FlushDeferred(); }
            }
            Engine.SendAll("OnLevelWasLoaded", index);
        }

        internal static int SceneIndex(string name) { return s_Order.IndexOf(name); }
        internal static string SceneName(int index) { return index >= 0 && index < s_Order.Count ? s_Order[index] : null; }

        internal static AsyncOperation RequestLoad(string name)
        {
            AsyncOperation op = new AsyncOperation();
            if (Engine.s_InFrame) { s_PendingLoad = name; s_PendingOp = op; }
            else { LoadScene(name); op.m_Done = true; }
            return op;
        }

        internal static void RunPendingLoad()
        {
            if (s_PendingLoad == null) return;
            string name = s_PendingLoad; AsyncOperation op = s_PendingOp;
            s_PendingLoad = null; s_PendingOp = null;
            LoadScene(name);
            op.m_Done = true;
        }

        /// <summary>One frame: Awake/OnEnable/Start for new objects, FixedUpdate, Update, animation/navigation, coroutines, Invoke, LateUpdate, end-of-frame coroutines, then destruction.</summary>
        public static void RunFrame() { Engine.RunFrame(FrameStep); }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }

        /// <summary>Sends OnApplicationPause(paused) to every script, as the device does when the app goes to or comes from the background.</summary>
        public static void SetPaused(bool paused) { Engine.SendAll("OnApplicationPause", paused); }

        /// <summary>
        /// Ends the game as the engine does (OnApplicationQuit, then every object's OnDisable and OnDestroy), and back
        /// to a fresh engine for tests: the scripts' statics as before the first game, no objects, scenes, coroutines,
        /// requests or log handlers; time zero; PlayerPrefs and the persistent folder emptied.
        /// </summary>
        public static void Reset()
        {
            Application.Quit();
            Engine.UnloadScene(true);
            Statics.Restore();
            Engine.Reset();
            s_Scenes.Clear(); s_Order.Clear();
            s_PendingLoad = null; s_PendingOp = null;
            Time.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            Resources.ClearCache();
        }
    }
}
