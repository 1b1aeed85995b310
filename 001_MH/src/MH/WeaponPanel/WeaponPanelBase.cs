/*
 * Base of the weapon shop and upgrade screens. Init injects the dependencies, finds the panel's
 * scene references (WeaponPanelCommon) and prepares them. Subclasses list their row ids, redraw
 * the side widgets for SelectedIndex and rebuild single rows. The weapon-stat helpers are the
 * ones WeaponStoreScreen holds; FillOfferData attaches a current offer selling the same weapon or
 * upgrade to a row.
 */
using System.Collections.Generic;
using System.Linq;
using Evtedor.SharedLogic;
using MH.WeaponPanel.Data;
using UnityDI;
using UnityEngine;

namespace MH.WeaponPanel
{
	public abstract class WeaponPanelBase : GuiController
	{
		protected static readonly Color PARAM_NAME_COLOR_NORMAL = Color.white;
		protected static readonly Color PARAM_NAME_COLOR_UPGRADED = Color.green;
		protected static readonly Color PARAM_VALUE_COLOR_NORMAL = Color.white;
		protected static readonly Color PARAM_VALUE_COLOR_UPGRADED = Color.green;

		[Dependency]
		protected ISharedLogic _sharedLogic;

		protected WeaponPanelCommon _panel;

		public int SelectedIndex { get; set; }

		protected abstract IEnumerable<string> ItemsId { get; }

		protected abstract void UpdateWidgetData();

		protected abstract void UpdateItem(int atIndex);

		public void Init(bool interactiveViewControls = true)
		{
			ContainerHolder.Container.BuildUp(this);
			_panel = GetComponentInChildren<WeaponPanelCommon>();
			_panel.Initialize(interactiveViewControls);
		}

		/// <summary>
		/// Selects the row with this id through the list, which reports the change back to the
		/// screen; an unknown id selects nothing.
		/// </summary>
		public void SelectItem(string id)
		{
			int index = ItemsId.ToList().IndexOf(id);
			if (index >= 0)
			{
				_panel.weaponList.SelectItem(index);
			}
		}

		protected float GetParamValue(string weaponId, string paramId, Dictionary<string, double> upgradeParams = null)
		{
			return WeaponStoreScreen.GetParamValue(_sharedLogic, weaponId, paramId, upgradeParams);
		}

		protected float GetParamMaxValue(string paramId)
		{
			return WeaponStoreScreen.GetParamMaxValue(_sharedLogic, paramId);
		}

		protected float GetWeaponParameter(string weaponId, string parameter)
		{
			return WeaponStoreScreen.GetWeaponParameter(_sharedLogic, weaponId, parameter);
		}

		protected Dictionary<string, double> GetMaxUpgradedWeapon(string weaponId)
		{
			return _sharedLogic.Queries.GetMaxUpgradedWeapon(weaponId);
		}

		/// <summary>
		/// Looks through the player's current offers for one whose products hold this weapon or
		/// upgrade id, and gives the row that offer's price, profit and end time.
		/// </summary>
		protected void FillOfferData(string productId, IOfferItemData data)
		{
			var defs = _sharedLogic.Defs;
			foreach (var offer in _sharedLogic.Data.self.player.offers.currentOffers)
			{
				var offerDef = defs.offers[offer.Value.defId];
				if (offerDef.products.Any(p => defs.offerProducts[p].id == productId))
				{
					var endTime = offer.Value.endTime;
					data.SetupOfferData(offer.Key, offerDef.price, offerDef.profit,
						endTime != null ? (long?)endTime.Value : null);
					return;
				}
			}
		}
	}
}
