/*
 * Makes sure the device has its game account before the game talks to the server. It first waits
 * for the social providers to start, so the account can be matched with the social ids the player
 * is signed in with, then runs the auth manager: registering the device on its first start,
 * reading the account's links otherwise. Once authorized it opens the ProcessingQueue with the
 * account's credentials and the batch settings from Config, and hands the user id to the crash
 * reports' session info. A failed auth request fails the task with the server's error, which the
 * reload dialog shows; refused credentials are cleared first, so the next start registers again.
 */
using System;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Server;
using Elravan.Social;
using Evtedor.Configuration;
using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
	public class AuthTask : ITask<ILoadingTask>, ILoadingTask, IServerErrorProvider
	{
		private readonly InitPluginsTask _pluginsTask;
		private readonly InitSocialTask _socialTask;
		private readonly ILinkConflictResolverFactory _resolverFactory;
		private readonly IAppReloader _reloader;

		public AuthTask(InitPluginsTask pluginsTask, InitSocialTask socialTask, ILinkConflictResolverFactory resolverFactory, IAppReloader reloader)
		{
			_pluginsTask = pluginsTask;
			_socialTask = socialTask;
			_resolverFactory = resolverFactory;
			_reloader = reloader;
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 10; } }
		public float Progress { get { return -1; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "AT"; } }
		public ServerError ServerError { get; private set; }

		public IAuthManager AuthManager { get; private set; }
		public ProcessingQueue ProcessingQueue { get; private set; }

		public void Start()
		{
			if (_socialTask.Inited)
			{
				Auth();
				return;
			}
			_socialTask.Complete = OnSocialInited;
			_socialTask.Start();
		}

		public void Stop()
		{
			_socialTask.Stop();
			if (AuthManager != null)
			{
				AuthManager.Authorized -= OnAuthorized;
				AuthManager.AuthFailed -= OnAuthFailed;
			}
		}

		private void OnSocialInited(InitSocialTask task)
		{
			task.Complete = null;
			Auth();
		}

		private void Auth()
		{
			AuthManager = new AuthManager(_pluginsTask.DeviceInfo, _resolverFactory, _reloader, SocialManager.Instance);
			AuthManager.Authorized += OnAuthorized;
			AuthManager.AuthFailed += OnAuthFailed;
			AuthManager.Auth(true);
		}

		private void OnAuthorized()
		{
			AuthManager.Authorized -= OnAuthorized;
			AuthManager.AuthFailed -= OnAuthFailed;
			var data = AuthManager.AuthData;
			Debug.Log("Authorized as " + data.UserId);
			UncaughtExceptionManager.CurrentSessionInfo.UserId = data.UserId;
			UncaughtExceptionManager.SaveSessionInfo();
			ProcessingQueue = new ProcessingQueue(data.UserId, data.AuthKey);
			ProcessingQueue.BatchSize = Config.Instance.BatchSize;
			ProcessingQueue.BatchDelay = Config.Instance.BatchDelay;
			ProcessingQueue.SendBatchTimerInterval = Config.Instance.SendBatchTimerInterval;
			if (Complete != null)
			{
				Complete(this);
			}
		}

		private void OnAuthFailed(HttpRequest request)
		{
			AuthManager.Authorized -= OnAuthorized;
			AuthManager.AuthFailed -= OnAuthFailed;
			ServerError = request.Result != null ? request.Result.Error : ServerError.UnknownError;
			if (ServerError == ServerError.InvalidCredentials)
			{
				// The stored credentials are refused, so the next start registers again.
				AuthManager.Clear();
			}
			ErrorMsg = "Auth request " + request.Name + " failed: " + (request.Result != null ? request.Result.ToString() : request.ErrorCode.ToString());
			if (Error != null)
			{
				Error(this);
			}
		}
	}
}
