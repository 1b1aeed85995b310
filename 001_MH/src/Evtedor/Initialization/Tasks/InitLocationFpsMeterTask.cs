/*
 * Runs the static FPS meter setup on LocationChangeEvent and then reports Complete at once. It
 * keeps no state and never raises Error itself.
 */
using System;

using Elravan.Common;

using Evtedor.Mellano.Events;

namespace Evtedor.Initialization.Tasks
{
    public class InitLocationFpsMeterTask : ITask<ILoadingTask>, ILoadingTask
    {
        public InitLocationFpsMeterTask()
        {
        }

        #region ITask Members

        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        #endregion
        
        public string ErrorCode { get { return "ILFMT"; } }
        public int Priority { get; private set; }
        
        public int Weight { get { return 0; } }
        
        public float Progress { get { return -1; } }
        
        public string LoadingText { get { return null; } }

        public string ErrorMsg { get; private set; }

        #region ITask Members

        public void Start()
        {
            // Called on every Start without a guard, so a rerun calls it again.
            LocationChangeEvent.InitFpsMeter();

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
