/*
 * One resource of a ResourceStorage, read from Resources by its name once its bundle is loaded.
 * GetAsset calls back on a later frame, with null when the bundle failed or the resource is not
 * there. Dispose drops the asset and any callback still waiting.
 */
using System;
using Elravan.Common.Resources;

namespace Elravan.Resources
{
    public class Resource<T> : IResource<T> where T : UnityEngine.Object
    {
        private readonly ResourceStorage _storage;
        private T _asset;
        private bool _disposed;

        public Resource(ResourceStorage storage, string name)
        {
            _storage = storage;
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The asset when its bundle is loaded (or it is local), else null.
        /// </summary>
        public T Asset
        {
            get
            {
                if (_asset == null && !_disposed && _storage.IsAvailable(Name))
                {
                    _asset = UnityEngine.Resources.Load<T>(Name);
                }
                return _asset;
            }
        }

        public void GetAsset(Action<T> onLoaded)
        {
            _disposed = false;
            _storage.WhenAvailable(Name, available =>
            {
                if (_disposed)
                {
                    return;
                }
                var asset = available ? Asset : null;
                if (onLoaded != null)
                {
                    onLoaded(asset);
                }
            });
        }

        public void Dispose()
        {
            _disposed = true;
            _asset = null;
        }
    }
}
