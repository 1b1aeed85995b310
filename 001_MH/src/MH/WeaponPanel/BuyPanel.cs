/*
 * Buy section of the weapon panel: shows the soft and hard prices and raises OnBuy with the chosen
 * currency (never an offer) when one of its buttons is clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MH.WeaponPanel
{
	public class BuyPanel : MonoBehaviour
	{
		[SerializeField]
		private Text _softPrice;

		[SerializeField]
		private Text _hardPrice;

		[SerializeField]
		private GameObject _softButton;

		[SerializeField]
		private GameObject _hardButton;

		public Action<string, bool> OnBuy = (currency, isOffer) => { };

		public void Toggle(bool value)
		{
			gameObject.SetActive(value);
		}

		/// <summary>
		/// A zero price hides that currency's button.
		/// </summary>
		public void SetData(int softPrice, int hardPrice)
		{
			_softPrice.text = softPrice.ToString();
			_hardPrice.text = hardPrice.ToString();
			_softButton.SetActive(softPrice > 0);
			_hardButton.SetActive(hardPrice > 0);
		}

		public void OnBuySoftClick()
		{
			OnBuy("soft", false);
		}

		public void OnBuyHardClick()
		{
			OnBuy("hard", false);
		}
	}
}
