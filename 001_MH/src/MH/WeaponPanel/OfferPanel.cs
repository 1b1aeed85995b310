/*
 * Offer section of the weapon panel: the offer price, the old price (price plus profit), the
 * discount and the time left. Its button raises OnBuy with the offer's currency and isOffer set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH.WeaponPanel
{
	public class OfferPanel : MonoBehaviour
	{
		[SerializeField]
		private Text _price;

		[SerializeField]
		private Text _oldPrice;

		[SerializeField]
		private Text _discount;

		[SerializeField]
		private Text _timer;

		[Dependency]
		private TimeProvider _timeProvider;

		public Action<string, bool> OnBuy = (currency, isOffer) => { };

		private string _currency;
		private long? _endTime;

		public void Toggle(bool value)
		{
			gameObject.SetActive(value);
		}

		public void SetData(Dictionary<string, int> price, Dictionary<string, int> profit, long? endTime)
		{
			_currency = price.Keys.FirstOrDefault();
			_endTime = endTime;
			_price.text = ResourceUtils.GetSinglePrice(price).ToString();
			_oldPrice.text = ResourceUtils.GetSinglePrice(ResourceUtils.AddProfit(price, profit)).ToString();
			_discount.text = ResourceUtils.GetSinglePrice(ResourceUtils.GetProfitPercentage(price, profit)) + "%";
			UpdateTimer();
		}

		private void Update()
		{
			UpdateTimer();
		}

		private void UpdateTimer()
		{
			_timer.gameObject.SetActive(_endTime != null);
			if (_endTime == null)
			{
				return;
			}
			if (_timeProvider == null)
			{
				ContainerHolder.Container.BuildUp(this);
			}
			_timer.text = TimeUtils.FormatRemainingTime(System.Math.Max(0, _endTime.Value - _timeProvider.GetTime()));
		}

		public void OnBuyClick()
		{
			OnBuy(_currency, true);
		}
	}
}
