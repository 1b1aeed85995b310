/*
 * Forces garbage collection and completes at once inside Start. Its weight is 0, its progress is
 * fixed at -1, and it has no error path.
 */
using Elravan.Common;

namespace Evtedor.Initialization.Tasks
{
    public class MagicTask : ITask<ILoadingTask>, ILoadingTask
    {
        public System.Action<ILoadingTask> Complete
        {
            get; 
            set;
        }

        public System.Action<ILoadingTask> Error
        {
            get; 
            set;
        }

        public int Priority
        {
            get;
            private set;
        }

	    public int Weight
	    {
		    get { return 0; }
	    }

	    public float Progress
	    {
		    get { return -1f; }
	    }

	    public string LoadingText
	    {
		    get { return null; }
	    }

	    public string ErrorMsg
	    {
		    get; 
		    private set;
	    }

	    public string ErrorCode
	    {
		    get { return "AHALAIMAHALAI"; }
	    }

	    public void Start()
        {
	        // Eight full collections run back to back on the calling thread, and Start does not
	        // return until they finish.
	        System.GC.Collect();
	        System.GC.Collect();
	        System.GC.Collect();
	        System.GC.Collect();
	        System.GC.Collect();
	        System.GC.Collect();
	        System.GC.Collect();
	        System.GC.Collect();

	        if (Complete != null)
            {
                Complete(this);
            }
        }

        /// <summary>
        /// There is nothing to undo, since Start finishes synchronously.
        /// </summary>
        public void Stop()
        {
           
        }
    }
}
