/*
 * Creates the debug chart overlay once per process when the config enables debug info, feeding it
 * device info from the plugins task and the shared FPS meter. The task always completes, whether
 * or not the overlay was created.
 */
using System;

using Elravan.Common;

using Evtedor.Configuration;
using Evtedor.Utils;

using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    public class InitDebugChartsTask : ITask<ILoadingTask>, ILoadingTask
    {
        /// <summary>
        /// Static, so a second instance of this task, or a rerun, finds the existing overlay and
        /// does not create another.
        /// </summary>
        private static Charts _charts;
        private readonly InitPluginsTask _initPluginsTask;
        private readonly FpsMeter _fpsMeter;

        public InitDebugChartsTask(InitPluginsTask initPluginsTask, FpsMeter fpsMeter)
        {
            _initPluginsTask = initPluginsTask;
            _fpsMeter = fpsMeter;
        }

        #region ITask Members

        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        #endregion
        
        public string ErrorCode { get { return "IDEC"; } }

        public int Priority { get; private set; }
        
        public int Weight { get { return 0; } }
        
        public float Progress { get { return -1; } }
        
        public string LoadingText { get { return null; } }

        public string ErrorMsg { get; private set; }

        #region ITask Members

        public void Start()
        {
            if (Config.Instance.ShowDebugInfo && _charts == null)
            {
                var go = new GameObject("DebugInfo");
                _charts = go.AddComponent<Charts>();
                _charts.Setup(_initPluginsTask.DeviceInfo, _fpsMeter);
                // Kept across scene loads so the overlay stays for the rest of the session.
                GameObject.DontDestroyOnLoad(go);
            }

            if (Complete != null)
            {
                Complete(this);
            }
        }

        public void Stop()
        {
        }

        #endregion
    }
}
