/*
 * Wraps the SponsorPay plugin to fetch and show rewarded video offers. Start subscribes to the
 * plugin's callbacks, and a coroutine retries starting the plugin until an access token arrives.
 * After that, offers are requested, the response sets IsAdsAvailable, and ShowAd plays an offer
 * and later reports success or failure through the stored callbacks. Every result or error clears
 * availability. When _requestNextImmediately is set, offers are requested again: at once after a
 * shown ad, and after 15 seconds after an error.
 */
using SponsorPay;
using System.Collections;
using UnityEngine;

namespace MH.SponsorPay
{
    public class SponsorPayManager : MonoBehaviour
    {
        const float _timeBetweenStartRequests = 1f;
        const float _timeBetweenNextRequest = 15f;

        [SerializeField]
        string _iosAppId;
        [SerializeField]
        string _iosSecurityToken;
        [SerializeField]
        string _androidAppId;
        [SerializeField]
        string _androidSecurityToken;
        [SerializeField]
        bool _requestNextImmediately = true;
        [SerializeField]
        bool _showNotification;

        string _accessToken;
        SponsorPayPlugin _sponsorPay;

        System.Action _successCallback;
        System.Action _failCallback;

        bool _isAdsAvailable;

        public event System.Action<bool> OnAdsAvailableChanged = delegate { }; 
        /// <summary>
        /// Reading this has a side effect: once started but with no offer, it sends a new request,
        /// which keeps availability false until the plugin answers.
        /// </summary>
        public bool IsAdsAvailable
        { 
            get
            {
                if (IsInited && !_isAdsAvailable)
                {
                    RequestBrandEngageOffers();
                }
                return IsInited && _isAdsAvailable;
            } 
            // Listeners hear only about real changes, so repeated false assignments raise nothing.
            private set
            {
                if (_isAdsAvailable != value)
                {
                    _isAdsAvailable = value;
                    OnAdsAvailableChanged.Invoke(_isAdsAvailable);
                }
            }
        }

        void Start()
        {
            _sponsorPay = SponsorPayPluginMonoBehaviour.PluginInstance;
            _sponsorPay.OnBrandEngageRequestErrorReceived += OnBrandEngageRequestErrorReceived;
            _sponsorPay.OnBrandEngageRequestResponseReceived += OnBrandEngageRequestResponseReceived;
            _sponsorPay.OnBrandEngageResultReceived += OnBrandEngageResultReceived;
            _sponsorPay.OnNativeExceptionReceived += OnNativeExceptionReceived;
            _sponsorPay.EnableLogging(true);
            _sponsorPay.SetLogLevel(SPLogLevel.Debug);
            _sponsorPay.ShowBrandEngageRewardNotification(_showNotification);
            StartCoroutine(StartRequest());
        }
        /// <summary>
        /// Retries starting the plugin once per second, with the Android app ID and token, until it
        /// returns a non-empty token.
        /// </summary>
        IEnumerator StartRequest()
        {
            while (string.IsNullOrEmpty(_accessToken))
            {
                _accessToken = _sponsorPay.Start(_androidAppId, null, _androidSecurityToken);
                if (string.IsNullOrEmpty(_accessToken))
                {
                    yield return new WaitForSeconds(_timeBetweenStartRequests);
                }
            }
            if (IsInited && _requestNextImmediately)
            {
                RequestBrandEngageOffers();
            }
        }
        bool IsInited
        {
            // Also false while the component is disabled, so requests do nothing and
            // IsAdsAvailable reports false then.
            get { return !string.IsNullOrEmpty(_accessToken) && isActiveAndEnabled; }
        }
        IEnumerator NextRequestBrandEngageOffers()
        {
            yield return new WaitForSeconds(_timeBetweenNextRequest);
            RequestBrandEngageOffers();
        }

        void OnNativeExceptionReceived(string message)
        {
            IsAdsAvailable = false;
            if (IsInited && _requestNextImmediately)
            {
                StartCoroutine(NextRequestBrandEngageOffers());
            }
        }
        /// <summary>
        /// CLOSE_FINISHED counts as success, and CLOSE_ABORTED and ERROR as failure; any other
        /// message calls neither callback but still clears them and ends availability.
        /// </summary>
        void OnBrandEngageResultReceived(string message)
        {
            switch (message)
            {
                case "CLOSE_FINISHED":
                    if (_successCallback != null)
                    {
                        _successCallback();
                    }
                    break;
                case "CLOSE_ABORTED":
                case "ERROR":
                    if (_failCallback != null)
                    {
                        _failCallback();
                    }
                    break;
            }
            _successCallback = null;
            _failCallback = null;
            IsAdsAvailable = false;
            if (IsInited && _requestNextImmediately)
            {
                RequestBrandEngageOffers();
            }
        }
        void OnBrandEngageRequestResponseReceived(bool offersAvailable)
        {
            IsAdsAvailable = offersAvailable;
        }
        void OnBrandEngageRequestErrorReceived(string message)
        {
            IsAdsAvailable = false;
            if (IsInited && _requestNextImmediately)
            {
                StartCoroutine(NextRequestBrandEngageOffers());
            }
        }
        /// <summary>
        /// Calls failCallback at once when no offer is ready, and that check can itself send a new
        /// request through the IsAdsAvailable getter. Otherwise the callbacks are kept until
        /// OnBrandEngageResultReceived, and a second call before then replaces them.
        /// </summary>
        public void ShowAd(System.Action successCallback, System.Action failCallback)
        {
            if (!IsAdsAvailable)
            {
                if (failCallback != null)
                {
                    failCallback();
                }
                return;
            }
            _successCallback = successCallback;
            _failCallback = failCallback;
            _sponsorPay.StartBrandEngage();
        }
        public void RequestBrandEngageOffers()
        {
            RequestBrandEngageOffers(null, false, null, null);
        }
        /// <summary>
        /// Does nothing before the plugin has started; otherwise it marks ads unavailable until the
        /// plugin's response sets the real value.
        /// </summary>
        public void RequestBrandEngageOffers(string currencyName, bool queryVCS, string currencyId, string placementId)
        {
            if (!IsInited)
            {
                return;
            }
            IsAdsAvailable = false;
            _sponsorPay.RequestBrandEngageOffers(null, currencyName, queryVCS, currencyId, placementId);
        }

        /// <summary>
        /// Unity does not call this itself; it stops pending retry and request coroutines and
        /// detaches the plugin callbacks.
        /// </summary>
        public void Dispose()
        {
            StopAllCoroutines();
            if (_sponsorPay != null)
            {
                _sponsorPay.OnBrandEngageRequestErrorReceived -= OnBrandEngageRequestErrorReceived;
                _sponsorPay.OnBrandEngageRequestResponseReceived -= OnBrandEngageRequestResponseReceived;
                _sponsorPay.OnBrandEngageResultReceived -= OnBrandEngageResultReceived;
                _sponsorPay.OnNativeExceptionReceived -= OnNativeExceptionReceived;
            }
        }
    }
}
