/*
 * Loads a list of resources one at a time through ResourceStorage and passes the whole loaded set
 * to a callback once every item has been tried. The constructor starts loading at once. Each load's
 * callback stores the asset, then either completes or requests the next name. StopAndUnload clears
 * the pending names and unloads the bundles of loaded assets that are not local.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Resources;
using Evtedor.Initialization;
using UnityEngine;


namespace MH
{
    public class ResourceQueue<T>
        : ILoadingQueue where T : UnityEngine.Object
    {
        private Action<IEnumerable<T>> _completeAction = e=> { }; 

        private List<string> _queue;
        private List<T> _loadedBundles;
        private string _currentResource;
        private int _totalResourcesCount;
        private int _loadedResourcesCount;

        public ResourceQueue(List<string> items, Action<IEnumerable<T>> processor)
        {
            _loadedBundles = new List<T>();
            _completeAction = processor;
            // The caller's list is used and emptied in place, not copied.
            _queue = items;
            // The total is fixed here; loading is complete when the loaded count reaches it.
            _totalResourcesCount = _queue.Count();
            LoadNext();
        }

        public void Unsubscribe(Action<IEnumerable<T>> processor)
        {
            if (_completeAction != null)
            {
                _completeAction -= processor;    
            }
        }

        private void LoadNext()
        {
            // With an empty list no load ever finishes, so the complete callback is never invoked.
            if (!_queue.Any())
            {
                return;
            }
            _currentResource = _queue.First();
            _queue.RemoveAt(0);
            ResourceStorage.Instance.TryGet<T>(_currentResource, OnBundleLoaded);
        }

        public void StopAndUnload()
        {
            _queue.Clear();
            foreach (var bundle in _loadedBundles)
            {
                // Local assets are left alone; for any other asset, its bundle is looked up by
                // asset name and unloaded.
                if (!ResourceStorage.Instance.IsLocal(bundle.name))
                {
                    string    bundleName = bundle.name;
                    string bundlePath = ResourceStorage.Instance.GetBundleByResourceName(bundleName);
                    ResourceStorage.Instance.UnLoadBundle(bundlePath);
                }
            }
            Resources.UnloadUnusedAssets();
        }

        private void OnBundleLoaded(T obj)
        {
            // A failed load is logged with the name still held in _currentResource, and counts as
            // done without an asset, so the rest still load and the callback still comes.
            if (obj == null)
            {
                Debug.LogError("Can't load bundle " + CurrentBundle);
            }
            else
            {
                _loadedBundles.Add(obj);
            }
            _loadedResourcesCount++;
            if (CheckDataLoaded())
            {
                TryCallCompleteCallback();
            }
            else if (_queue.Count > 0)
            {
                LoadNext();
            }
        }

        private void TryCallCompleteCallback()
        {
            if (_completeAction != null)
            {
                _completeAction(_loadedBundles);
            }
        }

        private bool CheckDataLoaded()
        {
            return _loadedResourcesCount == _totalResourcesCount;
        }

        public string CurrentBundle 
        {
            get { return _currentResource; }
        }

        public float Progress
        {
            get
            {
                return _totalResourcesCount == 0 ? 1 : _loadedResourcesCount / (float) _totalResourcesCount;
            }
        }
    }
}
