/*
 * Builds the resource storage on a bundle provider whose class is chosen by the configured loader
 * type. The provider is built by reflection from config values and from the manifest fetched by
 * LoadManifestTask, so that task must complete first. On success, bundle load errors from the
 * global storage are routed to the game state manager and Complete fires. If creating or
 * initialising the storage throws, ErrorMsg is set and Error fires.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Elravan.Common;
using Elravan.Evtedor.Resources;
using Elravan.Resources;
using Evtedor.Configuration;
using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
	public class InitResourcesTask : ITask<ILoadingTask>, ILoadingTask
	{
		/// <summary>
		/// Maps each loader type to its provider class; a configured type missing here makes the
		/// indexer in Start throw KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<ResourceLoaderType, Type> _resLoaderTypes;
		private readonly LoadManifestTask _manifest;

		public InitResourcesTask(LoadManifestTask manifest)
		{
			_resLoaderTypes = new Dictionary<ResourceLoaderType, Type>
			{
				{ResourceLoaderType.Local, typeof (Elravan.Evtedor.Resources.Local.BundleProvider)},
				{ResourceLoaderType.Cdn, typeof (Elravan.Evtedor.Resources.CDN.BundleProvider)},
				{ResourceLoaderType.Remote, typeof (Elravan.Evtedor.Resources.Remote.BundleProvider)}
			};

			_manifest = manifest;
		}

		public int Weight
		{
			get { return 32; }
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
			get { return "IRT"; }
		}

		public ResourceStorage ResourceStorage
		{
			get; private set;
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

		public void Start()
		{
			Type loaderType = _resLoaderTypes[Config.Instance.ResourceLoaderType];
			ConstructorInfo[] info = loaderType.GetConstructors();
			
			// Arguments are filled by position up to the constructor's length: a two-parameter
			// constructor gets the content URL and the manifest, and a four-parameter one also
			// gets the thread count and attempt time.
			object[] ps = new object[info[0].GetParameters().Length];
			if (ps.Length > 0)
				ps[0] = Config.Instance.GetUrl(Elravan.Server.UrlType.Content);
			if (ps.Length > 1)
				ps[1] = _manifest.Manifest;
			if (ps.Length > 2)
				ps[2] = Config.Instance.BundleThreadsCount;
			if (ps.Length > 3)
				ps[3] = Config.Instance.BundleAttemptsTime;

			var provider = info[0].Invoke(ps) as BundleProvider;

			try
			{
				ResourceStorage = new ResourceStorage(provider);
				ResourceStorage.InitStorage();
			}
			catch (Exception e)
			{
				ErrorMsg = "Cant create resource storage. " + e.Message;
				if (Error != null)
				{
					Error(this);
				}
				return;
			}
			ResourceStorage.Instance.BundleLoadError += GameStateManager.OnBundleLoadingError;

			Debug.Log("Main systems initialized " + Config.Instance.ResourceLoaderType);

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
