/*
 * One weapon card of the shop and store screens: ownership and equip state, shop prices, the
 * model bundle and its load state, and the stat rows.
 */
using System.Collections.Generic;

namespace MH.WeaponPanel.Data
{
	/// <summary>
	/// Offer fields come from OfferItemData, so this card reports HasOffer only after
	/// SetupOfferData has been called on it with a non-empty offer id, as
	/// WeaponPanelBase.FillOfferData does when a current offer sells this weapon.
	/// </summary>
	public class WeaponShopItemData : OfferItemData, IWeaponPanelListItemData
	{
		public string Id { get; private set; }
		public string TitleText { get; private set; }
		public string InfoText { get; private set; }
		public bool IsOwned { get; private set; }
		public bool CanBuy { get; private set; }
		public bool IsEquipped { get; private set; }
		public bool IsPrimary { get; private set; }
		public bool IsSecondary { get; private set; }
		public int SoftPrice { get; private set; }
		public int HardPrice { get; private set; }
		public string BundleName { get; private set; }
		/// <summary>
		/// This is the only property here with a public setter, so the bundle's load state can
		/// change on an existing card without rebuilding it.
		/// </summary>
		public bool IsLoaded { get; set; }
		public string WeaponType { get; private set; }
		public string Group { get; private set; }
		public List<WeaponParamsData> WeaponParams { get; private set; }

		public WeaponShopItemData(string id, string titleText, string infoText, bool isOwned, bool canBuy,
			bool isEquipped, bool isPrimary, bool isSecondary, int softPrice, int hardPrice, string bundleName,
			bool isLoaded, string weaponType, string group)
		{
			Id = id;
			TitleText = titleText;
			InfoText = infoText;
			IsOwned = isOwned;
			CanBuy = canBuy;
			IsEquipped = isEquipped;
			IsPrimary = isPrimary;
			IsSecondary = isSecondary;
			SoftPrice = softPrice;
			HardPrice = hardPrice;
			BundleName = bundleName;
			IsLoaded = isLoaded;
			WeaponType = weaponType;
			Group = group;
			// The stat list starts empty because the constructor takes no stat rows; any
			// WeaponParamsData entries are added to this list after construction.
			WeaponParams = new List<WeaponParamsData>();
		}
	}
}
