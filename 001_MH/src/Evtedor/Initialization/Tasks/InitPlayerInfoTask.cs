/*
 * Creates the player info manager, initialises it from the shared game logic and reports Complete
 * synchronously. InitSharedLogicTask must have finished first. The manager stays null until Start
 * runs, and InitGuiTask takes this task as a constructor argument.
 */
using System;

using Elravan.Common;

using Evtedor.Social;

namespace Evtedor.Initialization.Tasks
{
    public class InitPlayerInfoTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly InitSharedLogicTask _initSharedLogicTask;

        public InitPlayerInfoTask(InitSharedLogicTask initSharedLogicTask)
        {
            _initSharedLogicTask = initSharedLogicTask;
        }
        
        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        public int Priority { get; private set; }

        public int Weight { get { return 4; } }

        public float Progress { get { return -1; } }

        public string LoadingText { get { return null; } }

        public string ErrorMsg { get; private set; }

        public string ErrorCode { get { return "IPI"; } }

        public PlayerInfoManager PlayerInfoManager { get; private set; }

        public void Start()
        {
            // A new manager is built on each Start, replacing the previous instance.
            PlayerInfoManager = new PlayerInfoManager();
            PlayerInfoManager.Init(_initSharedLogicTask.Logic);

            if (Complete != null)
            {
                Complete(this);
            }
        }

        public void Stop()
        {
        }
    }
}
