/*
 * Renders one weapon card and also serves as the highlighted copy. CopyTo rebuilds another card
 * from this card's shown texts, offer state, owned flag and upgrade level. A click selects the
 * card and reports its index to the owning list, which then deselects the other cards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MH.WeaponPanel
{
	public class WeaponPanelListItem : MonoBehaviour
	{
		[SerializeField]
		private Text _nameText;

		[SerializeField]
		private Text _infoText;

		[SerializeField]
		private Transform _selectedOverlay;

		[SerializeField]
		private GameObject _offerInfo;

		[SerializeField]
		private Text _offerText;

		[SerializeField]
		private GameObject _leftSeparator;

		[SerializeField]
		private GameObject _rightSeparator;
		
		[SerializeField]
		private GameObject _levelsGrid;
		
		[SerializeField]
		private GameObject _inStoreIcon;

		private bool _selected;
		public bool Selected
		{
			get
			{
				return _selected;
			}
		}
		
		private WeaponPanelList _owner;
		private int _myIndex;
		
		private int _level;
		private bool _isUpgrade;

		private bool _isOwned;

		public void Initialize(WeaponPanelList owner, int myIndex)
		{
			_owner = owner;
			_myIndex = myIndex;
			
			// Only the first card shows a left separator.
			_leftSeparator.SetActive(myIndex == 0);
		}
		
		public void UpdateValues(string weaponName, string weaponInfo, bool isOwned, Dictionary<string, int> offerPrice = null, Dictionary<string, int> offerProfit = null)
		{
			// A null price means there is no offer. Otherwise the badge text is the profit
			// percentage from ResourceUtils, with OFF on a second line.
			bool isOffer = (offerPrice != null);
			string offerText = string.Empty;
			if (isOffer)
			{
				offerText = string.Format("{0:D}%\nOFF", ResourceUtils.GetSinglePrice(ResourceUtils.GetProfitPercentage(offerPrice, offerProfit)));
			}
			
			_isOwned = isOwned;
			
			UpdateValues(weaponName, weaponInfo, isOffer, offerText, isOwned);
		}

      public void SetUpgradeLevel(int level)
      {
        // Once set, the upgrade flag stays true for this card, so CopyTo always passes the level
        // on.
        _isUpgrade = true;
        _level = level;

        _infoText.gameObject.SetActive(false);
        _levelsGrid.gameObject.SetActive(true);
        for (int i = 0; i < _levelsGrid.transform.childCount; i++)
        {
          var image = _levelsGrid.transform.GetChild(i).GetComponent<Image>();
          image.color = Color.gray;
          // The first level children turn white and the rest stay gray. With level 3 and five
          // children, three are white and two are gray.
          if (i < level)
          {
            image.color = Color.white;
          }
        }
      }

		public void UpdateValues(string weaponName, string weaponInfo, bool isOffer, string offerText, bool isOwned)
		{
			_nameText.text = weaponName;
			_infoText.text = weaponInfo;
			_offerText.text = offerText;
			
			_offerInfo.SetActive(isOffer);
			_inStoreIcon.SetActive(isOwned);

			_isOwned = isOwned;
		}

		public void CopyTo(WeaponPanelListItem dst)
		{
			dst.UpdateValues(_nameText.text, _infoText.text, _offerInfo.activeSelf, _offerText.text, _isOwned);
			if (_isUpgrade)
			{
				dst.SetUpgradeLevel(_level);
			}
		}
		
		public void Select()
		{
			_selected = true;
			_selectedOverlay.gameObject.SetActive(_selected);
		}

		public void Deselect()
		{
			_selected = false;
			_selectedOverlay.gameObject.SetActive(_selected);
		}

		public void OnClick()
		{
			// Select runs before the owner call, so the owner's loop sees this card as already
			// selected and does not select it again.
			if (_selected)
			{
				return;
			}
			
			Select();
			_owner.OnItemSelected(_myIndex);
		}
	}
}
