/*
 * The analytics event ids: each event class names its own with TalbenoEventTypeAttribute, and the
 * number goes out as event_id.
 */
namespace Evtedor.Mellano
{
	public enum MellanoEventType
	{
		SessionInit = 1,
		SessionFirstInit = 2,
		SessionEnd = 3,
		SessionError = 4,
		LocationChange = 5,
		PurchaseDone = 6,
		LevelUp = 7,
		TutorialStep = 8,
		MissionWin = 9,
		MissionFail = 10,
		BankExit = 11,
		PurchaseEnergyShown = 12,
		PurchaseEnergyBought = 13,
		PurchaseExpendableBought = 14,
		PurchasePackShown = 15,
		PurchasePackBought = 16,
		PurchaseWeaponShown = 17,
		PurchaseWeaponBought = 18,
		WeaponUpgrade = 19,
		WeaponUpgradeBoost = 20,
	}
}
