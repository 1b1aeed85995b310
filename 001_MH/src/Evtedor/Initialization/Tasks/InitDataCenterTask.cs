/*
 * Creates the DataCenter from the shared game logic and the GUI manager and exposes it to later
 * tasks. It reads InitSharedLogicTask.Logic in Start, so that task must run first. It finishes
 * synchronously and never raises Error.
 */
using System;

using Elravan.Common;

using Evtedor.Gui;

namespace Evtedor.Initialization.Tasks
{
    public class InitDataCenterTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly InitSharedLogicTask _sharedLogic;
        private readonly GuiManager _guiManager;

        public InitDataCenterTask(InitSharedLogicTask sharedLogic, GuiManager guiManager)
        {
            _sharedLogic = sharedLogic;
            _guiManager = guiManager;
        }

        #region ITask Members

        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        #endregion
        
        public int Priority { get; private set; }
        
        public int Weight { get { return 0; } }
        
        public float Progress { get { return -1; } }
        
        public string LoadingText { get { return null; } }

        public string ErrorMsg { get; private set; }

        public string ErrorCode { get { return "IDC"; } }

        /// <summary>
        /// Null until Start runs; consumers must wait for this task's Complete.
        /// </summary>
        public DataCenter DataCenter { get; private set; }

        #region ITask Members

        public void Start()
        {
            // A new instance is built on each Start, replacing any previous one.
            DataCenter = new DataCenter(_sharedLogic.Logic, _guiManager);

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
