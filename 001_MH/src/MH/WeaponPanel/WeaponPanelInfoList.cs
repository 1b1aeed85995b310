/*
 * Builds one stat row per parameter entry the first time the list is shown, then refreshes those
 * same rows on every later call.
 */
using System.Collections.Generic;
using MH.WeaponPanel.Data;
using UnityEngine;

namespace MH.WeaponPanel
{
	public class WeaponPanelInfoList : MonoBehaviour
	{
		[SerializeField]
		private GameObject _listItemPrefab;

		private List<WeaponPanelInfoListItem> _itemRenderers;

		private bool _initialized;

		public void ShowItem(List<WeaponParamsData> data)
		{
			// Rows are created only once. UpdateValues indexes rows by data position, so later
			// data must not have more entries than the first call had.
			if (!_initialized)
			{
				_itemRenderers = new List<WeaponPanelInfoListItem>();

				for (int i = 0; i < data.Count; i++)
				{
					var itemData = data[i];
					var param = ((GameObject)Instantiate(_listItemPrefab)).GetComponent<WeaponPanelInfoListItem>();
					param.gameObject.name = "[ " + i +  "] : " + itemData.Id;
					param.transform.SetParent(transform, false);

					_itemRenderers.Add(param);
				}

				_initialized = true;
			}

			UpdateValues(data);
		}

		public void UpdateValues(List<WeaponParamsData> data)
		{
			for (int i = 0; i < data.Count; i++)
			{
				var itemRenderer = _itemRenderers[i];
				itemRenderer.UpdateValues(data[i]);
			}
		}
	}
}
