/*
 * Equip section of the weapon panel for an owned weapon: shows whether it is equipped and raises
 * OnEquip or OnUpgrade from its buttons.
 */
using System;
using UnityEngine;

namespace MH.WeaponPanel
{
	public class EquipPanel : MonoBehaviour
	{
		[SerializeField]
		private GameObject _equipButton;

		[SerializeField]
		private GameObject _equippedLabel;

		public Action OnEquip = () => { };
		public Action OnUpgrade = () => { };

		public void Toggle(bool value)
		{
			gameObject.SetActive(value);
		}

		public void SetEquippedStatus(bool isEquipped)
		{
			_equipButton.SetActive(!isEquipped);
			_equippedLabel.SetActive(isEquipped);
		}

		public void OnEquipClick()
		{
			OnEquip();
		}

		public void OnUpgradeClick()
		{
			OnUpgrade();
		}
	}
}
