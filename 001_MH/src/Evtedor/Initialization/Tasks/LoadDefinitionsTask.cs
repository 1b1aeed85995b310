/*
 * Gets the definitions JSON that InitSharedLogicTask feeds into shared logic and keeps it in
 * Definitions. With the Local loader it reads a bundled text asset and completes synchronously.
 * Otherwise it fetches the definitions from the config endpoint over HTTP and completes or fails
 * from the request callbacks.
 */
using System;
using System.Text;
using Elravan.Common;
using Elravan.Server;
using Evtedor.Configuration;
using Evtedor.Utility.Definitions;
using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
	public class LoadDefinitionsTask : ITask<ILoadingTask>, ILoadingTask
	{
		private HttpRequest _request;

		public int Weight
		{
			get { return 632; }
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
			get { return "LDT"; }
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
			protected set;
		}

		public StringBuilder Definitions
		{
			get;
			private set;
		}

		public void Start()
		{
			if (Config.Instance.ResourceLoaderType == Elravan.Evtedor.Resources.ResourceLoaderType.Local)
			{
				// iOS builds read a separate definitions file; every other platform uses
				// defs.json.
				TextAsset defTextAsset =
					Config.Instance.Build.PlatformType == PlatformType.Ios
						? Resources.LoadAssetAtPath<TextAsset>("Assets/Defs/defs.ios.json")
						: Resources.LoadAssetAtPath<TextAsset>("Assets/Defs/defs.json");
				Definitions = new StringBuilder(defTextAsset.text);
				// The text is copied into the builder before the asset is unloaded, so the asset
				// can be released at once.
				Resources.UnloadAsset(defTextAsset);

				if (Complete != null)
				{
					Complete(this);
				}
			}
			else
			{
				_request = new HttpRequest(Elravan.Server.UrlType.Config, "definitions", "GET");    
				_request.Complete += RequestOnComplete;
				_request.Error += RequestOnError;
				_request.Start();
			}
		}

		
		private void RequestOnError(HttpRequest task)
		{
			task.Complete -= RequestOnComplete;
			task.Error -= RequestOnError;

			if (Error != null)
			{
				Error(this);
			}
		}

		
		private void RequestOnComplete(HttpRequest task)
		{
			Debug.Log("definitions recieved");
			
			// Definitions is set before Complete fires, so handlers that read it see the response
			// body.
			Definitions = new StringBuilder(_request.ResponseBody);
			
			task.Complete -= RequestOnComplete;
			task.Error -= RequestOnError;

			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop()
		{
			if (_request != null)
			{
				_request.Stop();
			}
		}
	}
}
