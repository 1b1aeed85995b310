/*
 * Sends the init request through the authenticated processing queue and boots the game world from
 * its response. The response supplies the shard state, session id, server time and an optional
 * services list. These are applied in order: session id to the queue and the crash reports'
 * session info, clock sync, shared-logic Init, statistics user data, then replay of each service
 * result. InitSharedLogicTask and AuthTask must have completed before Start, which reads Logic and
 * ProcessingQueue. Credential or session errors clear the auth manager before Error fires.
 */
using System;
using MH;
using Elravan.Common;
using Elravan.Social;
using Evtedor.Configuration;
using Evtedor.Gui;
using Evtedor.Gui.Popups;
using Evtedor.SharedLogic;
using Evtedor.Mellano;
using Evtedor.Statistic;
using Elravan.Server;
using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    public class InitWorldTask : ITask<ILoadingTask>, ILoadingTask
    {
	    private readonly InitSharedLogicTask _sharedLogicTask;
	    private readonly AuthTask _authTask;
        private SendInitTask _initTask;

        public int Weight
        {
            get { return 33; }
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
            get { return "IWT"; }
        }

	    private TimeProvider _timeProvider;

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
            protected set;
        }

        public string SessionId
        {
            get; 
            private set;
        }

	    public InitWorldTask(TimeProvider timeProvider, AuthTask authTask, InitSharedLogicTask sharedLogicTask, InitDataCenterTask dataCenterTask)
	    {
		    _authTask = authTask;
		    _sharedLogicTask = sharedLogicTask;
		    _timeProvider = timeProvider;
	    }

	    public void Start()
        {
            // The shared-logic build id is sent as the client version.
            _initTask = _authTask.ProcessingQueue.SendInit(clientVersion:_sharedLogicTask.Logic.GetBuildId());
            _initTask.Complete += OnInitComplete;
            _initTask.Error += OnInitError;
        }

        public void Stop()
        {
            if (_initTask != null)
            {
                _initTask.Stop();
            }
        }

        private void OnInitComplete(IProcessingTask task)
        {
            task.Complete -= OnInitComplete;
            task.Error -= OnInitError;

            // The state object is serialised back to JSON because Logic.Init takes strings;
            // sessionId and time are read without a key check and throw if they are absent.
            string shardState = JsonFx.Json.JsonWriter.Serialize(task.Response["state"]);
            SessionId = (string)task.Response["sessionId"];
            _authTask.ProcessingQueue.SetSessionId(SessionId);
            UncaughtExceptionManager.CurrentSessionInfo.SessionId = SessionId;
            UncaughtExceptionManager.SaveSessionInfo();

	        string serviceResults = null;
			if (task.Response.ContainsKey("services"))
			{
				serviceResults = JsonFx.Json.JsonWriter.Serialize(task.Response["services"]);
			}

	        // The time provider is synced before Logic.Init, and shared logic was built with this
	        // same provider in InitSharedLogicTask.
	        _timeProvider.Sync((long)task.Response["time"]);

            _sharedLogicTask.Logic.Init(shardState, serviceResults);

	        // A null isAdmin flag counts as false.
	        StatisticSystem.IsAdmin = _sharedLogicTask.Logic.Data.self.player.isAdmin ?? false;
	        StatisticSystem.UserId = _sharedLogicTask.Logic.Data.self.userId;

	        MellanoStats.InitWithData(_sharedLogicTask.Logic);

			if (serviceResults != null)
			{
				// The services JSON is read back as an array of objects so that each entry's id
				// can be replayed. StoreServices runs once even for an empty array, and an entry
				// with no id throws.
				var serviceArray = JsonFx.Json.JsonReader.Deserialize<System.Collections.Generic.Dictionary<string, object>[]>(serviceResults);
				_sharedLogicTask.Logic.Commands.StoreServices();
				foreach (var sr in serviceArray)
				{
					_sharedLogicTask.Logic.Commands.UseServiceResult((string) sr["id"]);
				}
			}

			Complete(this);
        }

        private void OnInitError(IProcessingTask task)
        {
            task.Complete -= OnInitComplete;
            task.Error -= OnInitError;

            if (task.Result != null)
            {
                switch (task.Result.Error)
                {
                    case ServerError.InvalidCredentials:
                    case ServerError.InvalidSession:
                        // Only these two server errors clear the auth manager; other errors and a
                        // null Result go straight to Error.
                        _authTask.AuthManager.Clear();
                        break;
                }
            }
            
            if (Error != null)
            {
                Error(this);
            }
        }
    }
}
