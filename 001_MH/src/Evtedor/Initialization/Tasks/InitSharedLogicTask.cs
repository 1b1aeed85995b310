/*
 * Creates the native shared-logic core from the definitions JSON, the time provider and the
 * authenticated processing queue. It exposes the core as Logic for the world, session and later
 * steps. LoadDefinitionsTask and AuthTask must have completed first, since Start reads their
 * Definitions and ProcessingQueue. Construction runs synchronously; any exception is logged and
 * turned into an Error callback, otherwise Complete fires.
 */
using System;
using Elravan.Common;
using Elravan.Resources;
using evtedor.slapi.staticData;
using Evtedor.Mellano;
using Evtedor.SharedLogic;
using Evtedor.Statistic;
using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    public class InitSharedLogicTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly LoadDefinitionsTask _definitionsTask;
        private readonly TimeProvider _timeProvider;
	    private readonly AuthTask _authTask;

	    public InitSharedLogicTask(TimeProvider timeProvider, AuthTask authTask, LoadDefinitionsTask definitionsTask)
	    {
		    _definitionsTask = definitionsTask;
		    _timeProvider = timeProvider;
		    _authTask = authTask;
	    }

	    public int Weight
	    {
		    get { return 572; }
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
		    get { return "ISL"; }
	    }

	    public ISharedLogic Logic
        {
            get; 
            private set;
        }

        public Action<ILoadingTask> Complete
        {
            get;
            set;
        }

        public Action<ILoadingTask> Error
        {
            get;
            set;
        }

        public int Priority
        {
            get;
            private set;
        }

        public void Start()
        {
            Debug.Log("initialize shared logic");
	        // The callbacks are called outside the try block, so an exception thrown by a Complete
	        // handler is not caught and reported as a construction failure.
	        bool hasError = false;

            try
            {
                // The definitions builder is flattened to one string here; a null Definitions
                // throws and is reported through Error like any other construction failure.
                Logic = new Evtedor.SharedLogic.NativeSharedLogic(_definitionsTask.Definitions.ToString(), _timeProvider, _authTask.ProcessingQueue);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message + " " + e.StackTrace);
	            hasError = true;
            }
	        
	        if(!hasError)
	        {
		        Debug.Log("init shared logic complete");
		        
				if (Complete != null)
				{
					Complete(this);
				}
	        }
	        else
	        {
		        if (Error != null)
		        {
		        	Error(this);
		       	}
	        }
        }

        public void Stop()
        {
        }
    }
}
