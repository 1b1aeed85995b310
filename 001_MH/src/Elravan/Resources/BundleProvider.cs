/*
 * Where a resource storage's bundles come from. Init builds the bundle list (the manifest);
 * LoadBundle makes one bundle's resources available and reports through exactly one of its
 * callbacks, never from inside the call. Resources that no bundle holds are local: they ship with
 * the game and load from Resources at any time.
 */
using System;
using System.Collections.Generic;

namespace Elravan.Resources
{
    public abstract class BundleProvider
    {
        protected BundleProvider()
        {
            Bundles = new Dictionary<string, Bundle>();
        }

        public Dictionary<string, Bundle> Bundles { get; private set; }

        public abstract void Init();

        public abstract void LoadBundle(Bundle bundle, Action<Bundle> onLoaded, Action<Bundle> onError, Action<Bundle, float> onProgress);

        public virtual void UnloadBundle(Bundle bundle)
        {
            bundle.IsLoaded = false;
            bundle.Progress = 0;
        }

        /// <summary>
        /// The bundle holding the resource, or null for a local resource.
        /// </summary>
        public virtual Bundle FindBundle(string resourceName)
        {
            foreach (var bundle in Bundles.Values)
            {
                if (bundle.Assets.Contains(resourceName))
                {
                    return bundle;
                }
            }
            return null;
        }

        public virtual void Uninit()
        {
        }
    }
}
