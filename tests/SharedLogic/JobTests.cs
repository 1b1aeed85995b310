using System.Collections.Generic;
using Xunit;

namespace Tests.SharedLogic {
	/// <summary>
	/// One test per job of the shared logic, through CommandAPI and QueryAPI on the shipped defs
	/// and a new player's state.
	/// </summary>
	public class JobTests {
		readonly Game g = new Game();

		[Fact]
		public void TheClientsTypedViewsReadTheShippedDefsAndTheNewPlayersState() {
			var defs = new evtedor.slapi.defTypes.DefData(g.Context.defs.data);
			Assert.Equal(100, defs.missions["S1_tutor2"].reward.resources["soft"]);
			Assert.Equal(86400000, defs.commonVariables.nextWishPeriod);
			Assert.Equal("hard_50", defs.products["com.hunt.hard50"]);
			var data = g.Data();
			Assert.Equal(1600, data.self.player.resources["soft"]);
			Assert.Equal("S1_tutor2", data.self.regions["region_a"].missions["Campaign"]);
			Assert.Equal(5, data.self.wishCount);
		}

		[Fact]
		public void StartSessionPreparesTheSession() {
			Assert.Equal(1, g.Int("self", "sessionNumber"));
			Assert.Equal(1500076800000.0, haxe.lang.Runtime.toDouble(g.Get("self", "nextDailyBonusTime")));
			Assert.Equal(5, g.Int("self", "giftCount"));
			Assert.Equal(5, g.Int("self", "wishCount"));
			Assert.Equal(3, g.Int("self", "periodCounters", "EnergyVideoAd", "count"));
			Assert.Equal("S1_tutor2", g.Str("self", "lastPlayMissionId"));
			Assert.NotNull(g.Get("self", "sessionTutorials", "tutorial_hostage"));
			Assert.Equal(2, ((haxe.root.Array) g.Get("self", "player", "offers", "sessionOffers", "OpenShop")).length);
			Assert.Equal(0, g.Int("self", "player", "achievements", "achievedLevels", "kills", "level"));
		}

		[Fact]
		public void DailyBonusesArePaidInTheirChainOncePerPeriod() {
			g.Commands.CollectDailyBonus();
			Assert.Equal(1600, g.Resource("soft"));
			g.Time = 1500076800000;
			g.Commands.CollectDailyBonus();
			g.Time += 86400000;
			g.Commands.CollectDailyBonus();
			Assert.Equal(1700, g.Resource("soft"));
			Assert.Equal(4, g.Int("self", "player", "consumables", "time_slow", "amount"));
			Assert.Equal("daily_bonus_03", g.Str("self", "nextDailyBonusId"));
		}

		[Fact]
		public void AWeaponIsBoughtDeliveredAndEquipped() {
			g.Commands.BuyWeapon("rifle_r1", "soft");
			Assert.Equal(1100, g.Resource("soft"));
			Assert.Equal("Delivering", g.Str("self", "player", "ownedWeapons", "rifle_r1", "state", "stateId"));
			g.Refused(() => g.Commands.SetWeaponSecondary("rifle_r1"));
			// At exactly its end time the weapon counts as delivered.
			g.Time += 3600000;
			g.Commands.SetWeaponSecondary("rifle_r1");
			g.Commands.SetWeaponPrimary("rifle_r1");
			Assert.Equal(new[] { "rifle_r1", "" }, g.Queries.GetEquippedWeaponsIds());
			Assert.Equal(new[] { "crossbow_r1_standart", "rifle_r1" }, g.Queries.GetOwnedWeapons().Keys);
			g.Commands.SetWeaponUnequipped("rifle_r1");
			Assert.Equal("", g.Str("self", "player", "primaryWeaponId"));
		}

		[Fact]
		public void APremiumWeaponIsCountedWhenBought() {
			g.Commands.AddDebugResources("hard", 30);
			g.Commands.BuyWeapon("shotgun_r2_premium", "hard");
			Assert.Equal(1, g.Int("self", "player", "statsInfo", "premiumWeaponBought"));
			Assert.Equal("shotgun_r2_premium", g.Str("self", "player", "statsInfo", "lastPremiumWeaponBought"));
		}

		[Fact]
		public void AWeaponDeliveryIsSpedUpForHardCurrency() {
			g.Commands.AddDebugResources("hard", 20);
			g.Commands.BuyWeapon("rifle_r1", "soft");
			Assert.Equal(10, g.Queries.GetSpeedUpDeliveryPrice(g.Time, g.Time + 3600000));
			g.Commands.FinishDeliveringWeapon("rifle_r1", true);
			Assert.Equal(10, g.Resource("hard"));
			Assert.Equal("Ready", g.Str("self", "player", "ownedWeapons", "rifle_r1", "state", "stateId"));
		}

		[Fact]
		public void UpgradesAddToTheWeaponsParameters() {
			g.Commands.BuyWeaponUpgrade("crossbow_r1_standart", "crossbow_damage_1", "soft");
			// A delivering level-1 upgrade adds nothing yet.
			Assert.Equal(10, g.Queries.GetWeaponParameter("crossbow_r1_standart", "damage"));
			g.Commands.FinishDeliveringUpgradeByAd("crossbow_r1_standart", "crossbow_damage_1");
			Assert.Equal(1, g.Int("self", "periodCounters", "UpgradeVideoAd", "count"));
			g.Commands.BuyWeaponUpgrade("crossbow_r1_standart", "crossbow_reload_1", "soft");
			Assert.Equal(new Dictionary<string, double> { { "damage", 12 }, { "reloadTime", 1.5 } }, g.Queries.GetWeaponAllParameters("crossbow_r1_standart"));
			Assert.Equal(15, g.Queries.GetMaxUpgradedWeapon("crossbow_r1_standart")["damage"]);
			Assert.Equal(1300, g.Resource("soft"));
			g.Commands.ResetWeaponUpgrades("crossbow_r1_standart");
			Assert.Equal(10, g.Queries.GetWeaponParameter("crossbow_r1_standart", "damage"));
		}

		[Fact]
		public void AnUpgradeDeliveryIsSpedUpForHardCurrency() {
			g.Commands.AddDebugResources("hard", 3);
			g.Commands.BuyWeaponUpgrade("crossbow_r1_standart", "crossbow_damage_1", "soft");
			Assert.Equal(new Dictionary<string, int> { { "600000", 3 } }, g.Queries.GetSpeedUpDeliveryPriceList(new[] { 600000 }));
			g.Commands.FinishDeliveringUpgrade("crossbow_r1_standart", "crossbow_damage_1", true);
			Assert.Equal(0, g.Resource("hard"));
			Assert.Equal(12, g.Queries.GetWeaponParameter("crossbow_r1_standart", "damage"));
		}

		[Fact]
		public void AMissionIsPlayedToCompletionAndItsRegionMovesOn() {
			g.Commands.BeginMission("Campaign", "region_a", new Dictionary<string, string> { { "m1", "wolf_grey" }, { "m2", "wolf_grey" } });
			Assert.Equal(9, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			Assert.Equal("Intro", g.Queries.GetCurrentMissionStateCode());
			Assert.Equal(new[] { "m1", "m2" }, g.Data().self.currentMissionState.monsters);
			g.Commands.StartIntro();
			g.Commands.FinishIntro();
			g.Commands.OnMonsterDeath("m1", "wolf_grey", "Head", 1, 100);
			Assert.False(g.Commands.CanCompleteMission());
			g.Commands.OnMonsterDeath("m2", "wolf_grey", "Body", 3, 100);
			Assert.Equal("Complete", g.Queries.GetCurrentMissionStateCode());
			Assert.Equal(2, g.Queries.GetKillsCount());
			Assert.Equal(40, g.Queries.GetEarnedReward());
			// 40 for the kills and the mission's 100.
			Assert.Equal(1740, g.Resource("soft"));
			Assert.Equal(1, g.Int("self", "player", "exp"));
			g.Commands.NextMission(5);
			g.Commands.NextMission(5);
			Assert.Equal("S1_m3", g.Str("self", "regions", "region_a", "missions", "Campaign"));
			Assert.Equal(1, g.Int("self", "missionPassCount", "S1_tutor2"));
			Assert.Equal(1, ((haxe.root.Array) g.Get("self", "player", "achievements", "missionCompletedByType", "Campaign")).length);
		}

		[Fact]
		public void AFailedMissionPaysItsFailRewardAndCanGoOn() {
			g.Commands.BeginMission("Campaign", "region_a", new Dictionary<string, string>());
			g.Commands.FinishIntro();
			g.Commands.OnMonsterDeath("m1", "wolf_grey", "Legs", 0, 50);
			g.Commands.OnPlayerDeath();
			Assert.Equal("Failed", g.Queries.GetCurrentMissionStateCode());
			Assert.Equal(1615, g.Resource("soft"));
			g.Commands.ContinueMission();
			g.Commands.FinishIntro();
			g.Commands.OnMonsterEscape("m2");
			Assert.Equal("Failed", g.Queries.GetCurrentMissionStateCode());
			Assert.Equal(1, g.Queries.GetKillsCount());
			g.Commands.RestartMission("Campaign", "region_a", new Dictionary<string, string>());
			Assert.Equal(0, g.Queries.GetKillsCount());
			Assert.Equal(8, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
		}

		[Fact]
		public void TheTimeLimitEndsAMission() {
			g.Commands.DebugSetMission("S1_contract_a");
			g.Commands.StartIntro();
			g.Commands.FinishIntro();
			g.Commands.OnTimeElapsed();
			Assert.Equal("Failed", g.Queries.GetCurrentMissionStateCode());
		}

		[Fact]
		public void CompletingARegionsLastMissionOpensTheNextRegion() {
			Assert.True(g.Commands.IsMissionAvailable("Campaign", "region_a"));
			for (int i = 0; i < 3; i++) {
				string type = i == 2 ? "Boss" : "Campaign";
				g.Commands.ForceBeginMission(type, "region_a");
				g.Commands.NextMission(0);
			}
			Assert.False(g.Commands.IsMissionAvailable("Campaign", "region_a"));
			Assert.Equal("__LastMission__", g.Str("self", "regions", "region_a", "missions", "Boss"));
			Assert.Equal("S2_m1", g.Str("self", "regions", "region_b", "missions", "Campaign"));
			Assert.True(g.Data().self.regions["region_b"].isNew);
			// The boss mission's reward holds a weapon.
			Assert.NotNull(g.Get("self", "player", "ownedWeapons", "rifle_r1"));
			g.Commands.OpenNewRegion("region_b");
			Assert.False((bool) g.Get("self", "regions", "region_b", "isNew"));
			Assert.Equal("region_b", g.Str("self", "player", "statsInfo", "lastOpenedRegion"));
			g.Commands.SelectMission("S2_m1");
			Assert.Equal("S2_m1", g.Str("self", "selectedMission"));
		}

		[Fact]
		public void EnergyIsBoughtAndEarnedByAds() {
			g.Commands.DebugSpendEnergy();
			g.Commands.AddOneEnergyByAd();
			Assert.Equal(10, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			Assert.Equal(2, g.Int("self", "periodCounters", "EnergyVideoAd", "count"));
			g.Refused(() => g.Commands.BuyFullEnergy());
			g.Commands.AddDebugResources("hard", 20);
			g.Commands.DebugSpendEnergy();
			g.Commands.BuyFullEnergy();
			Assert.Equal(10, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			Assert.Equal(0, g.Resource("hard"));
		}

		[Fact]
		public void LevelsFollowTheExpTable() {
			Assert.Equal(1, g.Queries.GetLevel(0));
			Assert.Equal(3, g.Queries.GetLevel(35));
			Assert.Equal(0, g.Queries.GetLevelUpPrize());
			g.Commands.PrintPlayerStats(35);
			// A completed mission gives exp equal to its energy cost; the tenth reaches level 2,
			// which refills energy and pays the level's hard prize.
			g.Commands.DebugSpendEnergy();
			for (int i = 0; i < 10; i++) {
				g.Commands.ForceCompleteMission();
			}
			Assert.Equal(2, g.Queries.GetLevel(g.Int("self", "player", "exp")));
			Assert.Equal(5, g.Queries.GetLevelUpPrize());
			Assert.Equal(5, g.Resource("hard"));
			Assert.Equal(10, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
		}

		[Fact]
		public void ConsumablesAreBoughtUsedAndLocked() {
			g.Commands.BuyConsumable("time_slow", "soft");
			g.Commands.BuyConsumablesPack("time_slow_pack");
			Assert.Equal(7, g.Int("self", "player", "consumables", "time_slow", "amount"));
			Assert.Equal(1250, g.Resource("soft"));
			g.Commands.UseConsumable("time_slow");
			Assert.True(g.Queries.IsConsumableAlreadyUsed("time_slow"));
			Assert.False(g.Queries.IsConsumableAlreadyUsed("damage_boost"));
			g.Commands.LockConsumable("damage_boost");
			Assert.True(g.Queries.IsConsumableLocked("damage_boost"));
			g.Refused(() => g.Commands.UseConsumable("damage_boost"));
			g.Commands.UnlockConsumable("damage_boost");
			g.Commands.UseConsumable("damage_boost");
			g.Refused(() => g.Commands.UseConsumable("save_progress"));
		}

		[Fact]
		public void AnOfferIsTriggeredAcceptedAndBought() {
			Assert.Equal(new[] { "offer_starter" }, g.Commands.TriggerOfferEvent("OpenShop"));
			g.Commands.AcceptOffer("offer_starter");
			// The price is 2000 soft; the 400 missing are paid with 4 hard.
			g.Commands.AddDebugResources("hard", 5);
			g.Commands.BuyOffer("offer_starter");
			Assert.Equal(500, g.Resource("soft"));
			Assert.Equal(1, g.Resource("hard"));
			Assert.Equal(6, g.Int("self", "player", "consumables", "time_slow", "amount"));
			Assert.Null(g.Get("self", "player", "offers", "currentOffers", "offer_starter"));
			Assert.True((bool) g.Get("self", "player", "offers", "acceptedOffers", "offer_starter", "bought"));
		}

		[Fact]
		public void AUniqueWeaponIsSoldOnlyWhileItsOfferRuns() {
			g.Commands.AddDebugResources("hard", 100);
			g.Refused(() => g.Commands.BuyWeapon("rifle_r3_unique", "hard"));
			g.Commands.TriggerOfferEvent("OpenShop");
			// The offer's counter condition passes on its second event, and it is not ignorable.
			Assert.Equal(new[] { "offer_unique_rifle" }, g.Commands.TriggerOfferEvent("OpenShop"));
			g.Commands.AcceptOffer("offer_unique_rifle");
			Assert.True(g.Queries.IsAvaliableUniqueItem("rifle_r3_unique"));
			g.Commands.BuyWeapon("rifle_r3_unique", "hard");
			g.Commands.CheckCurrentOffers();
			Assert.Null(g.Get("self", "player", "offers", "currentOffers", "offer_unique_rifle"));
		}

		[Fact]
		public void OffersExpireLockAndComeBack() {
			g.Commands.TriggerOfferEvent("OpenShop");
			g.Commands.AcceptOffer("offer_starter");
			g.Commands.FinishOffer("offer_starter");
			Assert.NotNull(g.Get("self", "player", "offers", "currentOffers", "offer_starter"));
			g.Time += 3600000;
			g.Commands.FinishOffer("offer_starter");
			Assert.Null(g.Get("self", "player", "offers", "currentOffers", "offer_starter"));
			g.Commands.LockOffers();
			Assert.True(g.Queries.IsOffersLocked());
			Assert.Empty(g.Commands.TriggerOfferEvent("MissionFail"));
			g.Commands.UnlockOffers();
			// A repeatable video offer takes one OfferVideoAd view.
			Assert.Equal(new[] { "offer_video_energy" }, g.Commands.TriggerOfferEvent("MissionFail"));
			g.Commands.AcceptOffer("offer_video_energy");
			g.Commands.BuyOffer("offer_video_energy");
			Assert.Equal(3, g.Int("self", "player", "extraEnergy"));
			Assert.Equal(0, g.Int("self", "periodCounters", "OfferVideoAd", "count"));
		}

		[Fact]
		public void PacksAreBoughtAndCounted() {
			g.Commands.AddDebugResources("hard", 5);
			g.Commands.BuyPack("pack_soft");
			Assert.Equal(2100, g.Resource("soft"));
			Assert.Equal(1, g.Int("self", "boughtPacks", "pack_soft"));
			g.Commands.BuyPack("pack_once");
			g.Commands.BuyPack("pack_once");
			Assert.Equal(1800, g.Resource("soft"));
			Assert.Equal(1, g.Int("self", "boughtPacks", "pack_once"));
		}

		[Fact]
		public void GiftsGoToFriendsAndComeBackAsServices() {
			g.Commands.SendGift("friend", "gift_energy");
			object[] service = g.Changes(3)[0];
			Assert.Equal("incomingGift", service[0]);
			Assert.Equal("friend", service[2]);
			Assert.Equal("me", Game.Field(service[3], "userId"));
			Assert.Equal(4, g.Int("self", "giftCount"));
			g.Refused(() => g.Commands.SendGift("friend", "gift_soft"));
			g.Service("s1", "incomingGift", "{\"userId\":\"friend\",\"giftId\":\"gift_soft\"}");
			Assert.Null(g.Get("self", "services", "s1"));
			Assert.True((bool) Game.Field(g.At("self", "incomings", "Gift"), "isNew"));
			g.Commands.AcceptIncomings("Gift");
			Assert.False((bool) Game.Field(g.At("self", "incomings", "Gift"), "isNew"));
			g.Commands.CollectIncomingGift("friend", "gift_soft");
			Assert.Equal(1650, g.Resource("soft"));
			g.Refused(() => g.Commands.CollectIncomingGift("friend", "gift_soft"));
			g.Time += 86400000;
			g.Commands.ResetGiftCounter();
			Assert.Equal(5, g.Int("self", "giftCount"));
		}

		[Fact]
		public void WishesAskFriendsForGifts() {
			g.Commands.SendWish("friend", "gift_energy");
			object[] service = g.Changes(3)[0];
			Assert.Equal("incomingWish", service[0]);
			Assert.Equal("gift_energy", Game.Field(service[3], "wishId"));
			Assert.Equal(4, g.Int("self", "wishCount"));
			Assert.Equal(g.Time, g.Data().self.friendExchanges["friend"].lastSentWishTime);
			g.Refused(() => g.Commands.SendWish("friend", "gift_soft"));
			// A friend's wish is answered with a gift that costs nothing.
			g.Service("w1", "incomingWish", "{\"userId\":\"friend2\",\"wishId\":\"gift_soft\"}");
			g.Commands.SendGift("friend2", "gift_soft");
			Assert.Equal(5, g.Int("self", "giftCount"));
			Assert.Equal(0, ((haxe.root.Array) g.Get("self", "incomings", "Wish")).length);
			g.Time += 86400000;
			g.Commands.ResetWishCounter();
			Assert.Equal(5, g.Int("self", "wishCount"));
		}

		[Fact]
		public void HelpIsAskedForAndGiven() {
			g.Commands.SendHelpRequest("friend", "queue1");
			Assert.Equal("requestHelp", g.Changes(3)[0][0]);
			g.Service("r1", "requestHelp", "{\"userId\":\"friend\",\"missionQueueId\":\"queue2\"}");
			Assert.Equal("queue2", Game.Field(g.At("self", "incomings", "RequestHelp"), "id"));
			g.Commands.SendHelp("friend", "queue2");
			Assert.Equal("help", g.Changes(3)[0][0]);
			Assert.Equal(0, ((haxe.root.Array) g.Get("self", "incomings", "RequestHelp")).length);
			g.Service("h1", "help", "{\"userId\":\"friend\",\"missionQueueId\":\"queue1\"}");
			Assert.Equal("queue1", g.Str("self", "collectiveMissionsFriends", "friend"));
		}

		[Fact]
		public void PaymentsCreditTheBoughtProduct() {
			g.Service("p1", "payment", "{\"productId\":\"com.hunt.hard50\"}");
			g.Service("p2", "payment", "{\"productId\":\"com.hunt.softregional\"}");
			Assert.Equal(50, g.Resource("hard"));
			Assert.Equal(2100, g.Resource("soft"));
			Assert.Equal(2, g.Int("self", "counterIapPurchased"));
			Assert.Equal(5, g.Int("self", "moneySpentIapPurchased"));
			Assert.Equal(1, g.Int("self", "paymentStatistic", "com.hunt.hard50"));
		}

		[Fact]
		public void AchievementsAreReachedAndClaimedOnce() {
			g.Commands.DebugSetMission("S1_tutor2");
			g.Commands.FinishIntro();
			g.Commands.OnMonsterDeath("m1", "wolf_grey", "Body", 0, 10);
			g.Commands.ProcessAchievementsType("Monster");
			Assert.Equal(0, g.Int("self", "player", "achievements", "achievedLevels", "kills", "level"));
			g.Refused(() => g.Commands.ClaimAward("kills", 1));
			g.Commands.OnMonsterDeath("m2", "wolf_grey", "Body", 0, 10);
			g.Commands.ProcessAchievements();
			Assert.Equal(1, g.Int("self", "player", "achievements", "achievedLevels", "kills", "level"));
			g.Commands.ClaimAward("kills", 1);
			Assert.Equal(1770, g.Resource("soft"));
			g.Refused(() => g.Commands.ClaimAward("kills", 1));
		}

		[Fact]
		public void TutorialStepsTriggerAdvanceAndFinish() {
			g.Commands.TriggerTutorials("StartMission");
			Assert.True((bool) g.Get("self", "sessionTutorials", "tutorial_baseControl_01", "hasTriggered"));
			// The time mission step waits for a mission with a time limit.
			Assert.False((bool) g.Get("self", "sessionTutorials", "tutorial_timeMission", "hasTriggered"));
			Assert.False(g.Queries.CheckTutorialCondition("tutorial_timeMission", false));
			g.Commands.TriggerTutorials("Kill");
			Assert.Null(g.Get("self", "sessionTutorials", "tutorial_baseControl_01"));
			Assert.True((bool) g.Get("self", "sessionTutorials", "tutorial_baseControl_02", "hasTriggered"));
			g.Commands.TriggerTutorials("FinishMission");
			Assert.Equal(-1, ((haxe.root.Array) g.Get("self", "tutorials")).indexOf("tutorial_baseControl_01", null));
			g.Commands.AddTutorialStep("tutorial_baseControl_02");
			g.Commands.ResetSessionTutorial("tutorial_baseControl_02");
			Assert.NotNull(g.Get("self", "sessionTutorials", "tutorial_baseControl_01"));
			g.Commands.RemoveTutorialStep("tutorial_baseControl_01");
			Assert.Null(g.Get("self", "sessionTutorials", "tutorial_baseControl_01"));
			g.Commands.TutorialCorrectPlayerState("Resource", "soft", 100);
			Assert.Equal(1700, g.Resource("soft"));
		}

		[Fact]
		public void PeriodCountersRefillOnlyAfterTheirPeriod() {
			g.Commands.DecreasePeriodCounter("UpgradeVideoAd");
			g.Commands.ResetPeriodCounter("UpgradeVideoAd");
			Assert.Equal(1, g.Int("self", "periodCounters", "UpgradeVideoAd", "count"));
			g.Time = 1500076800000;
			g.Commands.ResetPeriodCounter("UpgradeVideoAd");
			Assert.Equal(2, g.Int("self", "periodCounters", "UpgradeVideoAd", "count"));
		}

		[Fact]
		public void IdentityAndTrackingAreStoredAndResourceChangesReportStats() {
			var east = new Game(10800000);
			Assert.Equal("UTC+03:00", east.Queries.GetTimeZone());
			east.Commands.SetRegion("RU");
			east.Commands.SetTrackingId("campaign", "source");
			Assert.Equal("RU", east.Str("self", "player", "region"));
			Assert.Equal("source", east.Str("self", "appsFlyerSource"));
			east.Commands.BuyConsumable("time_slow", "soft");
			Assert.Empty(east.Changes(4));
			east.Commands.SetMellanoId("d1");
			east.Commands.BuyConsumable("time_slow", "soft");
			object stat = east.Changes(4)[0][0];
			Assert.Equal("ConsumableBuy", Game.Field(stat, "reason_type"));
			Assert.Equal("time_slow", Game.Field(stat, "reason_subtype"));
			Assert.Equal("Soft", Game.Field(stat, "resource"));
			Assert.Equal("UTC+03:00", Game.Field(stat, "timezone"));
		}

		[Fact]
		public void ResetProgressKeepsOnlyTheIdentity() {
			g.Commands.AddDebugResources("souls", 7);
			g.Commands.ResetProgress();
			Assert.Equal(3, g.Resource("souls"));
			Assert.Equal("me", g.Str("self", "userId"));
			Assert.Equal(1, g.Int("self", "sessionNumber"));
			Assert.Equal(g.Context.getLastCommandId(), g.Int("self", "options", "lastCommandId"));
		}

		[Fact]
		public void PatternsMatchWithWildcards() {
			Assert.True(g.Commands.MatchPattern("wolf_*", "wolf_grey"));
			Assert.True(g.Commands.MatchPattern("*_grey", "wolf_grey"));
			Assert.True(g.Commands.MatchPattern("wolf_grey", "wolf_grey"));
			Assert.False(g.Commands.MatchPattern("wolf_*", "bear_wolf_grey"));
			Assert.False(g.Commands.MatchPattern("wolf", "wolf_grey"));
		}
	}
}
