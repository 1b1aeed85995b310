/*
 * Stands in for the SponsorPay (Fyber) rewarded-video plugin (SponsorPay.SponsorPayPluginMonoBehaviour):
 * holds the one plugin instance.
 */
using UnityEngine;

namespace SponsorPay
{
    public class SponsorPayPluginMonoBehaviour : MonoBehaviour
    {
        private static SponsorPayPlugin _pluginInstance;

        public static SponsorPayPlugin PluginInstance
        {
            get { return _pluginInstance ?? (_pluginInstance = new SponsorPayPlugin()); }
        }
    }
}
