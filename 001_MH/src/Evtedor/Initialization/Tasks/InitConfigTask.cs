/*
 * Builds the global Config at startup by layering three sources in order: the bundled main config,
 * an optional platform-specific resource and an optional config.json in the persistent data
 * folder. Once loading is done, it records the client version and platform in the crash-reporting
 * session info and saves it. LoadOverrideConfig is static so GetStatusTask can reapply the local
 * file after the server values arrive.
 */
using System;
using System.IO;

using Elravan.Common;
using Elravan.Configuration;
using Elravan.Server;

using Evtedor.Configuration;
using Evtedor.Social;

using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    public class InitConfigTask : ITask<ILoadingTask>, ILoadingTask
    {   
        public InitConfigTask()
        {
        }

        #region ITask Members

        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        #endregion
        
        public int Priority { get; private set; }
        
        public int Weight { get { return 60; } }
        
        public float Progress { get { return -1; } }
        
        public string LoadingText { get { return null; } }

        public string ErrorMsg { get; private set; }

        public string ErrorCode { get { return "CON"; } }

        #region ITask Members

        public void Start()
        {
            var config = Config.Create();
            // The HTTP layer is pointed at the config here, before any later task starts a
            // request.
            HttpRequest.SetHelper(Config.Instance);

            string configPath = ConfigUtils.GetMainConfigResourcePath();
            // The main config resource must exist: a null asset here makes the .text access throw.
            TextAsset configFile = Resources.Load<TextAsset>(configPath);
            config.AppendConfig(configFile.text);
            Resources.UnloadAsset(configFile);

            string platformDependentConfPath = ConfigUtils.GetPlatformDependentConfigResourcePath();
            TextAsset platformDependentConf = Resources.Load<TextAsset>(platformDependentConfPath);
            if (platformDependentConf != null)
            {
                config.AppendConfig(platformDependentConf.text);
                Resources.UnloadAsset(platformDependentConf);
            }

            LoadOverrideConfig();

            // Checked after every layer is applied, so the local override file can also switch the
            // forced crash on.
            if(Config.Instance.ForceCrash == Config.CrashType.BeforeInit)
                UncaughtExceptionManager.ForceCrash();

            UncaughtExceptionManager.CurrentSessionInfo.ClientVersion = Config.Instance.Version;
            // The platform type is lower-cased, so a value that prints as Android is stored as
            // android.
            UncaughtExceptionManager.CurrentSessionInfo.ClientType = Config.Instance.Build.PlatformType.ToString().ToLower();
            UncaughtExceptionManager.SaveSessionInfo();

            if (Complete != null)
            {
                Complete(this);
            }
        }

        public void Stop()
        {
        }

        #endregion

        public static void LoadOverrideConfig()
        {
            string overrideConfigString = GetOverrideConfig();
            if (!String.IsNullOrEmpty(overrideConfigString))
            {
                Config.Instance.AppendConfig(overrideConfigString);
            }
        }

        /// <summary>
        /// Returns the full text of config.json, or null when the file is missing. An empty file
        /// returns an empty string, which LoadOverrideConfig also skips.
        /// </summary>
        private static string GetOverrideConfig()
        {
            String path = Path.Combine(Application.persistentDataPath, "config.json");
            if (File.Exists(path))
            {
                string config;
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    using (var sr = new StreamReader(stream))
                    {
                        config = sr.ReadToEnd();
                    }
                }
                return config;
            }
            return null;
        }
    }
}
