/*
 * Bundles shipped with the game: every resource is local, in one bundle "local" that loads at
 * start and is ready on the next frame.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Resources;

namespace Elravan.Evtedor.Resources.Local
{
    public class BundleProvider : Elravan.Resources.BundleProvider
    {
        public const string LocalBundle = "local";

        public BundleProvider()
        {
        }

        public override void Init()
        {
            Bundles.Clear();
            Bundles[LocalBundle] = new Bundle(LocalBundle, null, 0, true, new List<string>());
        }

        public override void LoadBundle(Bundle bundle, Action<Bundle> onLoaded, Action<Bundle> onError, Action<Bundle, float> onProgress)
        {
            UpdateProvider.Instance.Schedule(0, () => onLoaded(bundle));
        }
    }
}
