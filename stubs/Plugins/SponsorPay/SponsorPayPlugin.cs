/*
 * Stands in for the SponsorPay (Fyber) rewarded-video plugin (SponsorPay.SponsorPayPlugin). No ad
 * network is reached: Start with an app id answers a credentials token, an offer request answers
 * that no offers are available, and starting an ad shows nothing and ends with ERROR, so no reward
 * is reported. Answers arrive on the next frame.
 */
using System;
using Plugins.Common;

namespace SponsorPay
{
    public class SponsorPayPlugin
    {
        public event Action<bool> OnBrandEngageRequestResponseReceived;
        public event Action<string> OnBrandEngageRequestErrorReceived;
        public event Action<string> OnBrandEngageResultReceived;
        public event Action<string> OnNativeExceptionReceived;

        private string _credentialsToken;

        /// <summary>
        /// The credentials token for the app id, or null when no app id is given.
        /// </summary>
        public string Start(string appId, string userId, string securityToken)
        {
            if (string.IsNullOrEmpty(appId))
            {
                return null;
            }
            return _credentialsToken ?? (_credentialsToken = Guid.NewGuid().ToString("N"));
        }

        public void EnableLogging(bool shouldEnableLogging)
        {
        }

        public void SetLogLevel(SPLogLevel logLevel)
        {
        }

        public void ShowBrandEngageRewardNotification(bool showNotification)
        {
        }

        public void RequestBrandEngageOffers(string credentialsToken, string currencyName, bool queryVCS, string currencyId, string placementId)
        {
            StandIn.Later(() =>
            {
                if (OnBrandEngageRequestResponseReceived != null)
                {
                    OnBrandEngageRequestResponseReceived(false);
                }
            });
        }

        public void StartBrandEngage()
        {
            StandIn.Later(() =>
            {
                if (OnBrandEngageResultReceived != null)
                {
                    OnBrandEngageResultReceived("ERROR");
                }
            });
        }
    }
}
