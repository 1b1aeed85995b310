/*
 * Plain data record for one upgrade level: its delivery time, prices keyed by string, and upgrade
 * values keyed by string.
 */
using System.Collections.Generic;

namespace MH.WeaponSystem
{
	public class UpgradeLevel
	{		
		public string Id { get; set; }		
		public int Level { get; set; }		
		public int DeliveryTime { get; set; }		
		public Dictionary<string, int> BuyPrice;		
		public Dictionary<string, int> InstantDeliveryPrice;		
		public Dictionary<string, float> UpgradeValues;
	}
}
