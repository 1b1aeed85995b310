/*
 * Bundles on the CDN as the CDN provider reads them, but downloaded each time they load, with no
 * copy kept.
 */
using System.Collections.Generic;
using System.Text;

namespace Elravan.Evtedor.Resources.Remote
{
    public class BundleProvider : CDN.BundleProvider
    {
        public BundleProvider(string contentUrl, StringBuilder manifest, List<int> threadsCount, List<float> attemptsTime)
            : base(contentUrl, manifest, threadsCount, attemptsTime)
        {
        }

        protected override bool KeepsCopies
        {
            get { return false; }
        }
    }
}
