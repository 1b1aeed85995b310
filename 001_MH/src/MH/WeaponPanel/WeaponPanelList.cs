/*
 * Creates the weapon cards, pushes item data into them and tracks which card is selected. A
 * selection goes out through SelectionChanged, and the scroll view tweens to that card. When the
 * tween ends, the scroll view calls OnItemSelected again with the same index, and the repeat guard
 * stops the loop there. ItemUpdated tells the scroll view that a card changed so the highlighted
 * copy can refresh, and SnapingFinished passes on the end of each snap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MH.WeaponPanel.Data;
using UnityEngine;

namespace MH.WeaponPanel
{
	public class WeaponPanelList : MonoBehaviour
	{
		[SerializeField]
		private GameObject _listItemPrefab;

		[SerializeField]
		private WeaponPanelScrollView _scrollView;
		
		private List<WeaponPanelListItem> _itemRenderers;

		/// <summary>
		/// The empty default handlers let these events be invoked without null checks.
		/// </summary>
		public System.Action<int> SelectionChanged = (index =>
		{
		});
		
		public System.Action<int> ItemUpdated = (index =>
		{
		});
		
		public System.Action<int> SnapingFinished = (index =>
		{
		});
		
		private int _prevIndex = -1;

		public int SelectedIndex { get; private set; }
		
		public void Initialize<T>(List<T> data, int index) where T : IWeaponPanelListItemData, IOfferItemData
		{
			_itemRenderers = new List<WeaponPanelListItem>();
            
            for (int i = 0; i < data.Count; i++)
            {
	            var param = ((GameObject)Instantiate(_listItemPrefab)).GetComponent<WeaponPanelListItem>();
	            param.gameObject.name = "item [" + i + "]";
	            param.transform.SetParent(transform, false);
	            param.Initialize(this, i);
	            param.Deselect();
	            _itemRenderers.Add(param);
            }
            
            UpdateValues(data);

            // The handler is subscribed before Init because Init snaps at once and raises the
            // finish event.
            _scrollView.OnSnapingFinish += OnSnapingFinish;
            _scrollView.Init(index, data.Count);
		}

		private void OnSnapingFinish(int index)
		{
			SnapingFinished(index);
		}

		public void UpdateValues<T>(List<T> data) where T : IWeaponPanelListItemData, IOfferItemData
        {
	        for (int i = 0; i < data.Count; i++)
	        {
		        UpdateItem(data[i], i);
	        }
			
            // Cards past the end of the data are destroyed. The loop walks backwards so that
            // RemoveAt does not shift indexes still to be visited. UpdateItem only indexes
            // existing cards, so data longer than the card list is not supported.
            for (int i = _itemRenderers.Count - 1; i >= data.Count; i--)
            {
                DestroyImmediate(_itemRenderers[i].gameObject);
                _itemRenderers.RemoveAt(i);
            }
        }
		
		public void UpdateItem<T>(T itemData, int atIndex) where T : IWeaponPanelListItemData, IOfferItemData
		{
			// Upgrade and shop data are optional subtypes. Only upgrade items get the level grid,
			// and only shop items can be marked owned; any other item shows as not owned.
			if (itemData is WeaponUpgradeItemData)
			{
				var upgradeData = itemData as WeaponUpgradeItemData;
				_itemRenderers[atIndex].SetUpgradeLevel(upgradeData.Level);
			}
			
			var isOwned = false;
			if (itemData is WeaponShopItemData)
			{
				var shopData = itemData as WeaponShopItemData;
				isOwned = shopData.IsOwned;
			}

			_itemRenderers[atIndex].UpdateValues(itemData.TitleText, itemData.InfoText, isOwned, itemData.OfferPrice,
				itemData.OfferProfit);
			ItemUpdated(atIndex);
		}

		public void SelectItem(int index)
		{
			OnItemSelected(index);
		}
		
		public void OnItemSelected(int index)
		{
			if (index == _prevIndex)
			{
				return;
			}
			
			for (int i = 0; i < _itemRenderers.Count; i++)
			{
				if (i == index)
				{
					if (!_itemRenderers[i].Selected)
					{
						_itemRenderers[i].Select();
					}
				}
				else
				{
					_itemRenderers[i].Deselect();
				}
			}

			SelectedIndex = index;
			
			_prevIndex = index;

			SelectionChanged(index);
		}

		private void OnItemSelectionChanged(int index)
		{
			SelectionChanged(index);
		}

		public WeaponPanelListItem GetItem(int index)
		{
			return _itemRenderers[index];
		}

		private void OnDestroy()
		{
			_scrollView.OnSnapingFinish -= OnSnapingFinish;
		}
	}
}
