/*
 * One part row of the upgrade screen: the next upgrade's id, the part type, its level, whether it
 * can be bought, its prices, the delivery time left and the stat rows it changes. The caller passes
 * one more number (111) that no reader uses; it is not kept.
 */
using System.Collections.Generic;

namespace MH.WeaponPanel.Data
{
	public class WeaponUpgradeItemData : OfferItemData, IWeaponPanelListItemData
	{
		public string Id { get; private set; }
		public string Type { get; private set; }
		public string TitleText { get; private set; }
		public string InfoText { get; private set; }
		public int Level { get; private set; }
		public bool CanBuy { get; private set; }
		public bool CanUpgrade { get; private set; }
		public int SoftPrice { get; private set; }
		public int HardPrice { get; private set; }
		public bool IsLoaded { get; set; }
		public long RemainTime { get; private set; }
		public List<WeaponParamsData> WeaponParams { get; private set; }

		public WeaponUpgradeItemData(string id, string type, string titleText, string infoText, int level,
			bool canBuy, bool canUpgrade, int softPrice, int hardPrice, int unused, bool isLoaded, long remainTime)
		{
			Id = id;
			Type = type;
			TitleText = titleText;
			InfoText = infoText;
			Level = level;
			CanBuy = canBuy;
			CanUpgrade = canUpgrade;
			SoftPrice = softPrice;
			HardPrice = hardPrice;
			IsLoaded = isLoaded;
			RemainTime = remainTime;
			WeaponParams = new List<WeaponParamsData>();
		}
	}
}
