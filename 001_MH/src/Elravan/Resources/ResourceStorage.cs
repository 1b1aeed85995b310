/*
 * The game's access to its resources, over a bundle provider. A resource in a bundle is available
 * once its bundle is loaded: Get and TryGet load the bundle when needed and hand the asset over
 * afterwards; a local resource (in no bundle) is always available. Assets are read through
 * Resources.Load by resource name. Every callback comes on a later frame, never from inside the
 * call that asked. A bundle that fails to load raises BundleLoadError, and the asset callbacks
 * waiting for it get null.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Common.Resources;
using UnityEngine;

namespace Elravan.Resources
{
    public class ResourceStorage
    {
        private readonly BundleProvider _provider;
        /// <summary>
        /// Maps a bundle name to the callbacks waiting for its current load. The provider is asked
        /// once per load however many callbacks queue, and Release empties the entry.
        /// </summary>
        private readonly Dictionary<string, List<Action<Bundle>>> _waiting = new Dictionary<string, List<Action<Bundle>>>();
        /// <summary>
        /// Keeps one progress callback per bundle name, so a later LoadBundle replaces an earlier
        /// listener. The entry is dropped when the load ends.
        /// </summary>
        private readonly Dictionary<string, Action<string, float>> _progress = new Dictionary<string, Action<string, float>>();
        private bool _inited;

        /// <summary>
        /// Points to the last storage constructed. UninitStorage clears it only while it still
        /// points to that storage.
        /// </summary>
        public static ResourceStorage Instance { get; private set; }

        public event Action<Bundle> BundleLoadError;

        public ResourceStorage(BundleProvider provider)
        {
            _provider = provider;
            Instance = this;
        }

        public void InitStorage()
        {
            _provider.Init();
            _inited = true;
        }

        public void UninitStorage()
        {
            // Only loaded bundles are unloaded. Waiting callbacks and BundleLoadError subscribers
            // are then dropped without being called.
            foreach (var bundle in _provider.Bundles.Values)
            {
                if (bundle.IsLoaded)
                {
                    _provider.UnloadBundle(bundle);
                }
            }
            _provider.Uninit();
            _waiting.Clear();
            _progress.Clear();
            _inited = false;
            BundleLoadError = null;
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public bool IsInited()
        {
            return _inited;
        }

        public bool IsLocal(string resourceName)
        {
            return _provider.FindBundle(resourceName) == null;
        }

        /// <summary>
        /// Collects the names of bundles flagged Preload, in the order the dictionary enumerates
        /// them.
        /// </summary>
        public List<string> GetPreloadedAssets()
        {
            var names = new List<string>();
            foreach (var bundle in _provider.Bundles.Values)
            {
                if (bundle.Preload)
                {
                    names.Add(bundle.Name);
                }
            }
            return names;
        }

        public long GetBundleSize(string bundleName)
        {
            Bundle bundle;
            // An unknown bundle name gives size 0.
            return _provider.Bundles.TryGetValue(bundleName, out bundle) ? bundle.Size : 0;
        }

        /// <summary>
        /// The name of the bundle holding the resource; null for a local one.
        /// </summary>
        public string GetBundleByResourceName(string resourceName)
        {
            var bundle = _provider.FindBundle(resourceName);
            return bundle != null ? bundle.Name : null;
        }

        /// <summary>
        /// As GetBundleByResourceName, but an empty string for a local resource.
        /// </summary>
        public string TryGetBundleByResourceName(string resourceName)
        {
            return GetBundleByResourceName(resourceName) ?? string.Empty;
        }

        public void LoadBundle(string bundleName, Action<string> onLoaded, Action<string, float> onProgress)
        {
            if (onProgress != null)
            {
                _progress[bundleName] = onProgress;
            }
            Bundle bundle;
            if (!_provider.Bundles.TryGetValue(bundleName, out bundle))
            {
                Debug.LogError("Unknown bundle " + bundleName);
                return;
            }
            // onLoaded runs only on success, on a later frame even if the bundle is already
            // loaded. A failure reaches the caller only through BundleLoadError.
            RequestBundle(bundle, b =>
            {
                if (b.IsLoaded && onLoaded != null)
                {
                    onLoaded(b.Name);
                }
            });
        }

        public void UnLoadBundle(string bundleName, bool unloadAllLoadedObjects = true)
        {
            Bundle bundle;
            // A null, unknown or unloaded name leaves the provider untouched. UnloadUnusedAssets
            // still runs when the flag is true.
            if (bundleName != null && _provider.Bundles.TryGetValue(bundleName, out bundle) && bundle.IsLoaded)
            {
                _provider.UnloadBundle(bundle);
            }
            if (unloadAllLoadedObjects)
            {
                UnityEngine.Resources.UnloadUnusedAssets();
            }
        }

        public void UnloadUnused()
        {
            UnityEngine.Resources.UnloadUnusedAssets();
        }

        public IResource<T> Get<T>(string resourceName) where T : UnityEngine.Object
        {
            // Each call makes a new Resource, with no caching. Its bundle is requested only by
            // GetAsset; Asset alone returns null until the bundle is loaded.
            return new Resource<T>(this, resourceName);
        }

        public void TryGet<T>(string resourceName, Action<T> onLoaded) where T : UnityEngine.Object
        {
            // The Resource is not kept, so the caller has no handle to Dispose and cancel the
            // callback.
            Get<T>(resourceName).GetAsset(onLoaded);
        }

        internal bool IsAvailable(string resourceName)
        {
            var bundle = _provider.FindBundle(resourceName);
            // A resource in no bundle counts as available. One in a bundle is available only after
            // that bundle has loaded.
            return bundle == null || bundle.IsLoaded;
        }

        internal void WhenAvailable(string resourceName, Action<bool> onReady)
        {
            var bundle = _provider.FindBundle(resourceName);
            if (bundle == null || bundle.IsLoaded)
            {
                // The callback is deferred even when the resource is ready, so it never runs
                // inside the caller's call.
                UpdateProvider.Instance.Schedule(0, () => onReady(true));
                return;
            }
            // onReady gets false when the load failed, and Resource then passes null to its
            // caller.
            RequestBundle(bundle, b => onReady(b.IsLoaded));
        }

        private void RequestBundle(Bundle bundle, Action<Bundle> onDone)
        {
            // A bundle that is already loaded is answered on a later frame without asking the
            // provider.
            if (bundle.IsLoaded)
            {
                UpdateProvider.Instance.Schedule(0, () => onDone(bundle));
                return;
            }
            List<Action<Bundle>> waiting;
            if (!_waiting.TryGetValue(bundle.Name, out waiting))
            {
                waiting = new List<Action<Bundle>>();
                _waiting[bundle.Name] = waiting;
            }
            waiting.Add(onDone);
            // A load in progress only gains another waiter. For example, three TryGet calls for
            // resources of one unloaded bundle cause one provider load, and three callbacks run in
            // request order.
            if (bundle.IsLoading)
            {
                return;
            }
            // IsLoading is set before the provider call, so a request made while the load runs
            // joins the list.
            bundle.IsLoading = true;
            _provider.LoadBundle(bundle, OnBundleLoaded, OnBundleError, OnBundleProgress);
        }

        private void OnBundleLoaded(Bundle bundle)
        {
            bundle.IsLoading = false;
            bundle.IsLoaded = true;
            bundle.Progress = 1;
            // Progress 1 is reported before the listener is removed, so it always sees completion.
            OnBundleProgress(bundle, 1);
            _progress.Remove(bundle.Name);
            Release(bundle);
        }

        private void OnBundleError(Bundle bundle)
        {
            bundle.IsLoading = false;
            // A failed load gets no final progress report, and Progress keeps its last value.
            _progress.Remove(bundle.Name);
            Debug.LogError("Bundle " + bundle.Name + " failed to load: " + bundle.ErrorCode);
            if (BundleLoadError != null)
            {
                // The event fires before the waiters are released. Each waiter then sees IsLoaded
                // false.
                BundleLoadError(bundle);
            }
            Release(bundle);
        }

        private void OnBundleProgress(Bundle bundle, float progress)
        {
            bundle.Progress = progress;
            Action<string, float> onProgress;
            if (_progress.TryGetValue(bundle.Name, out onProgress))
            {
                onProgress(bundle.Name, progress);
            }
        }

        private void Release(Bundle bundle)
        {
            List<Action<Bundle>> waiting;
            if (!_waiting.TryGetValue(bundle.Name, out waiting))
            {
                return;
            }
            // The entry is removed before the callbacks run. A waiter that requests the bundle
            // again then starts a new list and a new load instead of changing the list being
            // iterated.
            _waiting.Remove(bundle.Name);
            foreach (var onDone in waiting)
            {
                onDone(bundle);
            }
        }
    }
}
