/*
 * Two panels for a timed delivery. DeliveryPanel shows a speed-up price refreshed on a timer from
 * the current time and the end time. Its ad button is visible only while ads are available and the
 * UpgradeVideoAd counter is positive. Its clicks raise OnSpeedUp, or OnSpeedUpByAd after an ad
 * finishes, for the owner to act on. DeliveryTimerPanel shows a fixed remaining time or a live
 * countdown, hiding itself when time runs out.
 */
using System;
using System.Collections.Generic;
using MH.Achievements;
using MH.PacksShop;
using MH.PeriodCounters;
using elravan.clientapi;
using Elravan.Common;
using Evtedor;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class DeliveryPanel : MonoBehaviour
    {
        [Dependency]
        private TimeProvider _timeProvider;
        [Dependency]
        private global::MH.PeriodCounters.PeriodCountersManager _periodCounters;
        [Dependency]
        private MH.SponsorPay.SponsorPayManager _sponsorPayManager;
        [Dependency]
        private Evtedor.SharedLogic.ISharedLogic _sharedLogic;

        [SerializeField]
        private Button _showAdButton;
        [SerializeField]
        private Text _speedUpPrice;
        [SerializeField]
        private Text _orText;

        [SerializeField]
        private int _checkInterval = 1000;

        public Action OnSpeedUp = () => { };
        public Action OnSpeedUpByAd = () => { }; 

        private long _endTime;

        #region system

        private void OnEnable()
        {
            // Injects only on the first enable, because the subscriptions below need the
            // dependencies. Init injects again regardless.
            if (_sharedLogic == null)
            {
                ContainerHolder.Container.BuildUp(this);                
            }

            _periodCounters.OnCounterChanged += OnCounterChanged;
            _sponsorPayManager.OnAdsAvailableChanged += OnAdsAvailableChanged;

            // Restarted on every enable, because OnDisable stops all coroutines.
            StartCoroutine(UpdatePriceCoroutine());
        }

        private void OnDisable()
        {
            StopAllCoroutines();
            _periodCounters.OnCounterChanged -= OnCounterChanged;
            _sponsorPayManager.OnAdsAvailableChanged -= OnAdsAvailableChanged;
        }

        public void Init()
        {
            ContainerHolder.Container.BuildUp(this);

            UpdateAdState();
            UpdatePrice();
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
            _sponsorPayManager.OnAdsAvailableChanged -= OnAdsAvailableChanged;
            _periodCounters.OnCounterChanged -= OnCounterChanged;
        }

        #endregion

        #region private
        private void OnAdsAvailableChanged(bool isAvailable)
        {
            UpdateAdState();
        }

        private void OnCounterChanged(string counterType, int count)
        {
            if (counterType == "UpgradeVideoAd")
            {
                UpdateAdState();
            }
        }

        /// <summary>
        /// The ad button and the "or" label share one state: shown only when an ad can be played
        /// and the UpgradeVideoAd counter is above zero.
        /// </summary>
        private void UpdateAdState()
        {
            bool isActive = _sponsorPayManager.IsAdsAvailable
                            && _periodCounters.GetCount("UpgradeVideoAd") > 0;

            _showAdButton.gameObject.SetActive(isActive);
            _orText.gameObject.SetActive(isActive);
        }

        private System.Collections.IEnumerator UpdatePriceCoroutine()
        {
            // Refreshes every _checkInterval milliseconds, so 1000 gives once a second, keeping
            // the price in step with the current time.
            while (enabled)
            {
                UpdatePrice();
                yield return new WaitForSeconds(_checkInterval / 1000.0f);
            }
        }

        private void UpdatePrice()
        {
            // _endTime stays zero until SetEndTime is called, so call it before relying on the
            // shown price.
            var price = _sharedLogic.Queries.GetSpeedUpDeliveryPrice( _timeProvider.GetTime(), _endTime);
            _speedUpPrice.text = price.ToString();
        }
        #endregion

        #region public
        public void SetEndTime(long endTime)
        {
            _endTime = endTime;
            UpdatePrice();
        }

        public void Toggle(bool value)
        {
            gameObject.SetActive(value);
        }

        #endregion

        #region button handlers
        public void SpeedUpClick()
        {
            OnSpeedUp();
        }

        public void ShowAdClick()
        {
            // OnSpeedUpByAd fires only through the completion callback; the second callback
            // argument is null.
            _sponsorPayManager.ShowAd(OnAdFinished, null);
        }

        private void OnAdFinished()
        {
            OnSpeedUpByAd();
        }
        #endregion
    }

    public class DeliveryTimerPanel : MonoBehaviour
    {
        [SerializeField]
        private Text _timer;

        [Dependency]
        private TimeProvider _timeProvider;

        private long _endTime;
        private long _remainTime;

        public void Toggle(bool isEnable)
        {
            gameObject.SetActive(isEnable);
        }

        public void Init()
        {
            ContainerHolder.Container.BuildUp(this);
            // Runs one Update right away, so the text or visibility is correct before the next
            // frame.
            Update();
        }

        #region public
        public void SetupEndTime(long endTime)
        {
            _endTime = endTime;
        }

        /// <summary>
        /// Sets the end time from endTime; with the default of zero Update shows remainTime as a
        /// fixed value, while a nonzero endTime gives a live countdown.
        /// </summary>
        public void SetupTime(long remainTime, long endTime = 0)
        {
            _remainTime = remainTime;
            _endTime = endTime;

            if (_remainTime > 0)
            {
                Toggle(true);
            }
        }
        #endregion

        #region system
        private void Update()
        {
            // A remaining time of exactly zero hides the panel. A hidden panel gets no Update
            // until something shows it again, e.g. SetupTime with a positive value.
            if (_remainTime == 0)
            {
                Toggle(false);
                return;
            }

            if (_endTime == 0)
            {
                _timer.text = TimeUtils.FormatRemainingTime(_remainTime);
            }

            else
            {
                var now = _timeProvider.GetTime();

                if (now >= _endTime)
                {
                    Toggle(false);
                }

                else
                {
                    // For example, with endTime 1000 and now 940 the label shows 60 formatted by
                    // TimeUtils; at 1000 or later the panel hides.
                    _timer.text = TimeUtils.FormatRemainingTime(_endTime - now);
                }
            }
        }
        #endregion
    }
}
