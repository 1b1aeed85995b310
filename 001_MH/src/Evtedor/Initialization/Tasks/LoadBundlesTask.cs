/*
 * First loads the shared shader, texture and cubemap bundles. Only after all three have delivered
 * their assets does it start the common bundles from the storage's preload list. Progress is the
 * byte-weighted average of per-bundle progress, and Weight shrinks as Progress rises. Complete
 * fires when the last listed bundle reports loaded, or at once when none is listed. Stop disposes
 * shared resources still pending and unloads bundles not yet finished.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    public class LoadBundlesTask : ITask<ILoadingTask>, ILoadingTask
    {
        private long _totalSize;
        private string _loadingTextLocale;
        /// <summary>
        /// Shared resources still waiting for their asset; each is removed when its callback runs,
        /// and an empty list starts LoadCommon.
        /// </summary>
        private readonly List<IResource<GameObject>> _sharedResources = new List<IResource<GameObject>>();
	    /// <summary>
	    /// Common bundles not yet finished; BundlesLoaded removes each name and completes the task
	    /// when the list is empty.
	    /// </summary>
	    private readonly List<string> _toLoad = new List<string>();
		private readonly Dictionary<string, long> _bundlesSize = new Dictionary<string, long>();
		private readonly Dictionary<string, float> _bundlesProgress = new Dictionary<string, float>();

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

        public int Weight
        {
            // Scales 530 by the remaining fraction: 530 at progress 0, (int)(530 * 0.75) = 397 at
            // 0.25, and 0 once Progress reaches 1.
            get { return (int)(530 * (Progress <= 0 ? 1 : (1 - Progress)));}
        }

        public string ErrorMsg { get; private set; }

        public string ErrorCode
        {
            get { return "LBST"; }
        }

        public void Start()
        {
            Debug.Log("start loading initial bundles");
            
			_toLoad.AddRange(ResourceStorage.Instance.GetPreloadedAssets());

			_loadingTextLocale = Locale.TryGet("loading_bundles_text");
            
            LoadShared();
        }

        private void LoadShared()
        {
            _sharedResources.Add(ResourceStorage.Instance.Get<GameObject>("SharedShaders"));
            _sharedResources.Add(ResourceStorage.Instance.Get<GameObject>("SharedTextures"));
            _sharedResources.Add(ResourceStorage.Instance.Get<GameObject>("SharedCubemaps"));

            // The loop walks a copy because a GetAsset callback can remove from _sharedResources
            // while the loop is still running.
            List<IResource<GameObject>> list = new List<IResource<GameObject>>(_sharedResources);
            foreach (var resource in list)
            {
                // The loop variable is copied so that each lambda removes its own resource.
                var resource1 = resource;
                resource.GetAsset(a =>
                {
                    _sharedResources.Remove(resource1);
                    OnSharedResourceLoaded(a);
                });
            }
        }

        private void OnSharedResourceLoaded(GameObject a)
        {
            if (_sharedResources.Count == 0)
            {
                LoadCommon();
            }
        }

        private void LoadCommon()
        {
			// All sizes are recorded before any load starts, so Progress divides by the full total
			// from the first progress callback on.
			_totalSize = 0;
            foreach (string bundle in _toLoad)
            {
                _bundlesSize[bundle] = ResourceStorage.Instance.GetBundleSize(bundle);
                _bundlesProgress[bundle] = 0;
                _totalSize += _bundlesSize[bundle];
            }

            if (_toLoad.Count == 0)
            {
                if (Complete != null)
                {
                    Complete(this);
                }
                return;
            }
            foreach (string bundle in new List<string>(_toLoad))
            {
                ResourceStorage.Instance.LoadBundle(bundle, BundlesLoaded, OnBunbleLoadingProgressChanged);
            }
        }

        private void BundlesLoaded(string s)
        {
	        _bundlesProgress[s] = 1;
            
            Debug.Log("bundle loading done: " + s);
            _toLoad.Remove(s);
            if (_toLoad.Count != 0)
            {
                return;
            }
            
            Debug.Log("bundles loading done");
            if (Complete != null)
            {
                Complete(this);
            }
        }

		private void OnBunbleLoadingProgressChanged(string name, float progress)
		{
			_bundlesProgress[name] = progress;
		}

        public float Progress
        {
            get
            {
				if (_totalSize > 0)
				{
					long loadedSize = 0;
					foreach (string bundle in _bundlesSize.Keys)
					{
						loadedSize += (long)(_bundlesSize[bundle] * _bundlesProgress[bundle]);
					}

					// Example: bundles of 100 and 300 bytes at progress 0.5 and 0 give 50 / 400 =
					// 0.125, which LoadingText shows as 12.
					return (float)loadedSize / _totalSize;
				}
	            // Returns 0 before LoadCommon has run or when the listed bundles total zero bytes,
	            // so LoadingText is null then.
	            return 0;
            }
        }

        public string LoadingText
        {
            get
            {
                float p = Progress;
                if (p > 0)
                {
                    return String.Format(_loadingTextLocale, (int)(p * 100));
                }
                return null;
            }
        }

        public void Stop()
        {
            foreach (var r in _sharedResources)
            {
                r.Dispose();
            }

            foreach (string bundle in _toLoad)
            {
                ResourceStorage.Instance.UnLoadBundle(bundle);
            }
        }
    }
}
