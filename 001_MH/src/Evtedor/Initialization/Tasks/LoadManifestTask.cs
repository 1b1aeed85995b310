/*
 * Supplies the asset manifest text that InitResourcesTask passes to the bundle provider. With the
 * Local loader, an empty manifest is set and Complete fires synchronously. Other loaders fetch the
 * manifest from the manifest endpoint and finish from the request callbacks.
 */
using System;
using System.Text;
using Elravan.Common;
using Elravan.EditorShared;
using Elravan.Server;
using Evtedor.Configuration;
using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
	public class LoadManifestTask : ITask<ILoadingTask>, ILoadingTask
	{
		private HttpRequest _request;
		
		public int Weight
		{
			get { return 200; }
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
			get { return "LMT"; }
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

		public StringBuilder Manifest
		{
			get; 
			private set;
		}

		public void Start()
		{
			if (Config.Instance.ResourceLoaderType == Elravan.Evtedor.Resources.ResourceLoaderType.Local)
			{
				// Once the task completes, Manifest is not null; Local mode gives an empty
				// builder.
				Manifest = new StringBuilder(string.Empty);
				
				if (Complete != null)
				{
					Complete(this);
				}
			}
			else
			{
				_request = new HttpRequest(Elravan.Server.UrlType.Manifest, "manifest", "GET");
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
			Debug.Log("manifest recieved : " + _request.ResponseBody);
			
			// Manifest is assigned before Complete so the resources step can read it; the whole
			// body is also logged just above.
			Manifest = new StringBuilder(_request.ResponseBody);
			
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
