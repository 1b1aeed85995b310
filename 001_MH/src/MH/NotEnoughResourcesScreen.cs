/*
 * Debug screen that credits currency through AddDebugResources instead of a purchase. Init shows
 * one currency's deficit next to a fixed pack of debugPackSize, with hard icons when currencyId is
 * "hard" and soft icons otherwise. InitDifferentResources shows the pack size in both labels with
 * soft icons. One of the two has to run before any button handler, because they inject
 * _sharedLogic, and every exit path calls OnClose and then Close.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityDI;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using Evtedor.Models;
using evtedor.slapi;
using Elravan.Network;
using Evtedor.SharedLogic;
using Elravan.SharedLogic;
using Elravan.Social;
using Prime31;
using Evtedor.Gui;
using UnityEngine.UI;


namespace MH
{
	public class NotEnoughResourcesScreen : GuiController
	{
		[SerializeField]
		private Text _deficitAmount;

		[SerializeField]
		private Text _packAmount;

		[SerializeField]
		private Image[] _hard, _soft;

		private string _currencyId;
		/// <summary>
		/// With a soft deficit of 1200, Init shows 1200 and 5000; OnBuyDeficit then grants 1200
		/// soft and OnBuyPack grants 5000 soft.
		/// </summary>
		private int debugPackSize = 5000;

		[Dependency]
		private ISharedLogic _sharedLogic;
		[Dependency]
		private GuiManager _guiManager;

		private PlayerResources _deficit;

		private bool _buyDifferent;

		/// <summary>
		/// Starts as an empty delegate, so it can be called without a null check.
		/// </summary>
		public Action OnClose = ()=>{};

		public void Init(PlayerResources deficit, string currencyId)
		{
			ContainerHolder.Container.BuildUp(this);
			var cur = currencyId == "hard";
			_deficitAmount.text = deficit[currencyId].ToString(CultureInfo.InvariantCulture);
			_packAmount.text = debugPackSize.ToString(CultureInfo.InvariantCulture);

			GameObjectExtensions.SetActive(_hard, cur);
			GameObjectExtensions.SetActive(_soft, !cur);

			_currencyId = currencyId;
			_deficit = deficit;
		}

		public void InitDifferentResources()
		{
			ContainerHolder.Container.BuildUp(this);
			_buyDifferent = true;
			_deficitAmount.text = debugPackSize.ToString(CultureInfo.InvariantCulture);
			_packAmount.text = debugPackSize.ToString(CultureInfo.InvariantCulture);

			GameObjectExtensions.SetActive(_hard, false);
			GameObjectExtensions.SetActive(_soft, true);
		}

		public void OnBuyPack()
		{
			// In the different-resources mode the pack button grants hard currency and the deficit
			// button grants soft, each in the amount debugPackSize.
			if (_buyDifferent)
			{
				_sharedLogic.Commands.AddDebugResources("hard", debugPackSize);
			}
			else
			{
				_sharedLogic.Commands.AddDebugResources(_currencyId, debugPackSize);
			}

			OnClose();
			Close();
		}
		public void OnBuyDeficit()
		{
			if (_buyDifferent)
			{
				_sharedLogic.Commands.AddDebugResources("soft", debugPackSize);
			}
			else
			{
				_sharedLogic.Commands.AddDebugResources(_currencyId, _deficit[_currencyId]);
			}

			OnClose();
			Close();
		}

		public void OnClickClose()
		{
			OnClose();
			Close();
		}

		public override bool OnAndroidBackButton()
		{
			// The back button closes the screen the same way as the close button.
			OnClickClose();
			return true;
		}
	}
}
