/*
 * Checks each job of the shared logic through a Game built over the shipped defs and a new
 * player's state, asserting on the typed view, queries, resource amounts and the queued batch.
 * Starting amounts follow from the asserts: soft is 1600 (the mission test's 1740 less its 140),
 * energy is 10 and hard is 0. Time moves only where a test sets g.Time, starting from the clock's
 * 1500000000000 ms.
 */
using System.Collections.Generic;
using Xunit;

namespace Tests.SharedLogic {
	/// <summary>
	/// One test per job of the shared logic, through the client's bridge on the shipped defs and a
	/// new player's state.
	/// </summary>
	public class JobTests {
		/// <summary>
		/// xUnit builds a new JobTests for each test, so this field gives each test a fresh Game
		/// whose constructor has already run Init, StoreServices and the first StartSession; no
		/// command or clock move in one test reaches another.
		/// </summary>
		readonly Game g = new Game();

		[Fact]
		public void StartSessionPreparesTheSession() {
			// These values come from the constructor's first StartSession alone; 1500076800000 is
			// 17362 whole days of 86400000 ms, the first UTC midnight after the clock's start,
			// with tzOffset 0 here.
			Assert.Equal(31, g.Self.sessionNumber);
			Assert.Equal(1500076800000.0, g.Self.nextDailyBonusTime);
			Assert.Equal(5, g.Self.giftCount);
			Assert.Equal(5, g.Self.wishCount);
			Assert.Equal(3, g.Self.periodCounters["EnergyVideoAd"].count);
			Assert.Equal("S1_tutor2", g.Self.lastPlayMissionId);
			Assert.True(g.Self.sessionTutorials.ContainsKey("tutorial_hostage"));
			Assert.Equal(2, g.Self.player.offers.sessionOffers["OpenShop"].Length);
			Assert.Equal(0, g.Self.player.achievements.achievedLevels["kills"].level);
		}

		[Fact]
		public void DailyBonusesArePaidInTheirChainOncePerPeriod() {
			// The clock is still before nextDailyBonusTime, so this collect leaves soft at its
			// starting 1600; the two collects after it, one day apart, together add 100 soft and
			// one time_slow (3 to 4) and leave daily_bonus_03 next.
			g.Commands.CollectDailyBonus();
			Assert.Equal(1600, g.Resource("soft"));
			g.Time = 1500076800000;
			g.Commands.CollectDailyBonus();
			g.Time += 86400000;
			g.Commands.CollectDailyBonus();
			Assert.Equal(1700, g.Resource("soft"));
			Assert.Equal(4, g.Self.player.consumables["time_slow"].amount);
			Assert.Equal("daily_bonus_03", g.Self.nextDailyBonusId);
		}

		[Fact]
		public void AWeaponIsBoughtDeliveredAndEquipped() {
			// The rifle costs 500 soft (1600 to 1100) and starts in Delivering; the Refused check
			// proves equipping a weapon still in delivery throws, queues nothing and keeps
			// lastCommandId.
			g.Commands.BuyWeapon("rifle_r1", "soft");
			Assert.Equal(1100, g.Resource("soft"));
			Assert.Equal("Delivering", g.Self.player.ownedWeapons["rifle_r1"].state.stateId);
			g.Refused(() => g.Commands.SetWeaponSecondary("rifle_r1"));
			// At exactly its end time the weapon counts as delivered.
			g.Time += 3600000;
			g.Commands.SetWeaponSecondary("rifle_r1");
			// Moving the rifle from secondary to primary empties the secondary slot rather than
			// leaving it in both.
			g.Commands.SetWeaponPrimary("rifle_r1");
			Assert.Equal(new[] { "rifle_r1", "" }, g.Queries.GetEquippedWeaponsIds());
			Assert.Equal(new[] { "crossbow_r1_standart", "rifle_r1" }, g.Queries.GetOwnedWeapons().Keys);
			// Unequipping clears primaryWeaponId to an empty string, not null.
			g.Commands.SetWeaponUnequipped("rifle_r1");
			Assert.Equal("", g.Self.player.primaryWeaponId);
		}

		[Fact]
		public void APremiumWeaponIsCountedWhenBought() {
			g.Commands.AddDebugResources("hard", 30);
			g.Commands.BuyWeapon("shotgun_r2_premium", "hard");
			// A premium purchase is recorded in statsInfo both as a count and as the last id
			// bought.
			Assert.Equal(1, g.Self.player.statsInfo.premiumWeaponBought);
			Assert.Equal("shotgun_r2_premium", g.Self.player.statsInfo.lastPremiumWeaponBought);
		}

		[Fact]
		public void AWeaponDeliveryIsSpedUpForHardCurrency() {
			g.Commands.AddDebugResources("hard", 20);
			g.Commands.BuyWeapon("rifle_r1", "soft");
			// One hour (3600000 ms) of remaining delivery costs 10 hard; finishing with true pays
			// it from the 20 added, leaving 10, and makes the weapon Ready without moving the
			// clock.
			Assert.Equal(10, g.Queries.GetSpeedUpDeliveryPrice(g.Time, g.Time + 3600000));
			g.Commands.FinishDeliveringWeapon("rifle_r1", true);
			Assert.Equal(10, g.Resource("hard"));
			Assert.Equal("Ready", g.Self.player.ownedWeapons["rifle_r1"].state.stateId);
		}

		[Fact]
		public void UpgradesAddToTheWeaponsParameters() {
			g.Commands.BuyWeaponUpgrade("crossbow_r1_standart", "crossbow_damage_1", "soft");
			// A delivering level-1 upgrade adds nothing yet.
			Assert.Equal(10, g.Queries.GetWeaponParameter("crossbow_r1_standart", "damage"));
			// Finishing by ad spends one UpgradeVideoAd view, taking that counter from its
			// starting 2 to 1, and delivers the damage upgrade.
			g.Commands.FinishDeliveringUpgradeByAd("crossbow_r1_standart", "crossbow_damage_1");
			Assert.Equal(1, g.Self.periodCounters["UpgradeVideoAd"].count);
			g.Commands.BuyWeaponUpgrade("crossbow_r1_standart", "crossbow_reload_1", "soft");
			var all = g.Queries.GetWeaponAllParameters("crossbow_r1_standart");
			// Delivered, crossbow_damage_1 raises damage from the base 10 to 12;
			// GetMaxUpgradedWeapon reports the value with every upgrade applied, 15.
			Assert.Equal(12, all["damage"]);
			Assert.Equal(1.5, all["reload_time"]);
			Assert.Equal(15, g.Queries.GetMaxUpgradedWeapon("crossbow_r1_standart")["damage"]);
			// The two upgrades together cost 300 soft (1600 to 1300).
			Assert.Equal(1300, g.Resource("soft"));
			// Resetting drops every upgrade's effect, bringing damage back to the base 10.
			g.Commands.ResetWeaponUpgrades("crossbow_r1_standart");
			Assert.Equal(10, g.Queries.GetWeaponParameter("crossbow_r1_standart", "damage"));
		}

		[Fact]
		public void AnUpgradeDeliveryIsSpedUpForHardCurrency() {
			g.Commands.AddDebugResources("hard", 3);
			g.Commands.BuyWeaponUpgrade("crossbow_r1_standart", "crossbow_damage_1", "soft");
			// Ten minutes (600000 ms) of upgrade delivery is priced at 3 hard, keyed by the
			// duration as a string; the 3 added hard pay it exactly, leaving 0 and damage at 12.
			Assert.Equal(new Dictionary<string, int> { { "600000", 3 } }, g.Queries.GetSpeedUpDeliveryPriceList(new[] { 600000 }));
			// A price list query refused for want of a list leaves the storage open to commands.
			Assert.ThrowsAny<System.Exception>(() => g.Queries.GetSpeedUpDeliveryPriceList(null));
			g.Commands.FinishDeliveringUpgrade("crossbow_r1_standart", "crossbow_damage_1", true);
			Assert.Equal(0, g.Resource("hard"));
			Assert.Equal(12, g.Queries.GetWeaponParameter("crossbow_r1_standart", "damage"));
		}

		[Fact]
		public void AMissionIsPlayedToCompletionAndItsRegionMovesOn() {
			// BeginMission spends one energy (10 to 9) and the map's keys become the mission's
			// monster ids, in order; the mission stays in Intro until StartIntro and FinishIntro
			// run.
			g.Commands.BeginMission("Campaign", "region_a", new Dictionary<string, string> { { "m1", "wolf_grey" }, { "m2", "wolf_grey" } });
			Assert.Equal(9, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			Assert.Equal("Intro", g.Queries.GetCurrentMissionStateCode());
			Assert.Equal(new[] { "m1", "m2" }, g.Self.currentMissionState.monsters);
			g.Commands.StartIntro();
			g.Commands.FinishIntro();
			g.Commands.OnMonsterDeath("m1", "wolf_grey", "Head", 1, 100);
			// With m2 still alive the mission cannot complete; the second death completes it, and
			// the two kills pay 40 soft together.
			Assert.False(g.Commands.CanCompleteMission());
			g.Commands.OnMonsterDeath("m2", "wolf_grey", "Body", 3, 100);
			Assert.Equal("Complete", g.Queries.GetCurrentMissionStateCode());
			Assert.Equal(2, g.Queries.GetKillsCount());
			Assert.Equal(40, g.Queries.GetEarnedReward());
			// 40 for the kills and the mission's 100.
			Assert.Equal(1740, g.Resource("soft"));
			Assert.Equal(1, g.Self.player.exp);
			// After two NextMission calls region_a's Campaign entry points at S1_m3, the completed
			// S1_tutor2 has one pass and one Campaign completion is recorded.
			g.Commands.NextMission(5);
			g.Commands.NextMission(5);
			Assert.Equal("S1_m3", g.Self.regions["region_a"].missions["Campaign"]);
			Assert.Equal(1, g.Self.missionPassCount["S1_tutor2"]);
			Assert.Single(g.Self.player.achievements.missionCompletedByType["Campaign"]);
		}

		[Fact]
		public void AFailedMissionPaysItsFailRewardAndCanGoOn() {
			g.Commands.BeginMission("Campaign", "region_a", new Dictionary<string, string>());
			g.Commands.FinishIntro();
			g.Commands.OnMonsterDeath("m1", "wolf_grey", "Armor", 0, 50);
			// The player's death fails the mission; soft ends 15 above the starting 1600 after the
			// kill and the fail.
			g.Commands.OnPlayerDeath();
			Assert.Equal("Failed", g.Queries.GetCurrentMissionStateCode());
			Assert.Equal(1615, g.Resource("soft"));
			// ContinueMission reopens the failed mission with its kill count kept; an escaping
			// monster fails it again.
			g.Commands.ContinueMission();
			g.Commands.FinishIntro();
			g.Commands.OnMonsterEscape("m2");
			Assert.Equal("Failed", g.Queries.GetCurrentMissionStateCode());
			Assert.Equal(1, g.Queries.GetKillsCount());
			// RestartMission clears the kills and spends energy again, 9 to 8.
			g.Commands.RestartMission("Campaign", "region_a", new Dictionary<string, string>());
			Assert.Equal(0, g.Queries.GetKillsCount());
			Assert.Equal(8, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
		}

		[Fact]
		public void TheTimeLimitEndsAMission() {
			// S1_contract_a has a time limit; OnTimeElapsed after the intro fails the mission.
			g.Commands.DebugSetMission("S1_contract_a");
			g.Commands.StartIntro();
			g.Commands.FinishIntro();
			g.Commands.OnTimeElapsed();
			Assert.Equal("Failed", g.Queries.GetCurrentMissionStateCode());
		}

		[Fact]
		public void CompletingARegionsLastMissionOpensTheNextRegion() {
			Assert.True(g.Commands.IsMissionAvailable("Campaign", "region_a"));
			// The first two passes are Campaign missions and the third the region's Boss; each
			// forced begin followed by NextMission(0) moves the region along until Boss holds
			// __LastMission__ and region_b opens on S2_m1, marked new.
			for (int i = 0; i < 3; i++) {
				string type = i == 2 ? "Boss" : "Campaign";
				g.Commands.ForceBeginMission(type, "region_a");
				g.Commands.NextMission(0);
			}
			Assert.False(g.Commands.IsMissionAvailable("Campaign", "region_a"));
			Assert.Equal("__LastMission__", g.Self.regions["region_a"].missions["Boss"]);
			Assert.Equal("S2_m1", g.Self.regions["region_b"].missions["Campaign"]);
			Assert.True(g.Self.regions["region_b"].isNew);
			// The boss mission's reward holds a weapon.
			Assert.True(g.Self.player.ownedWeapons.ContainsKey("rifle_r1"));
			// OpenNewRegion clears isNew and records the region in statsInfo; SelectMission then
			// stores the chosen mission.
			g.Commands.OpenNewRegion("region_b");
			Assert.False(g.Self.regions["region_b"].isNew);
			Assert.Equal("region_b", g.Self.player.statsInfo.lastOpenedRegion);
			g.Commands.SelectMission("S2_m1");
			Assert.Equal("S2_m1", g.Self.selectedMission);
		}

		[Fact]
		public void EnergyIsBoughtAndEarnedByAds() {
			// Energy goes 10 to 9 and the ad brings it back to 10, using one of three
			// EnergyVideoAd views; with no hard BuyFullEnergy is refused, and with 20 hard it
			// refills 9 to 10 and spends all 20.
			g.Commands.DebugSpendEnergy();
			g.Commands.AddOneEnergyByAd();
			Assert.Equal(10, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			Assert.Equal(2, g.Self.periodCounters["EnergyVideoAd"].count);
			g.Refused(() => g.Commands.BuyFullEnergy());
			g.Commands.AddDebugResources("hard", 20);
			g.Commands.DebugSpendEnergy();
			g.Commands.BuyFullEnergy();
			Assert.Equal(10, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			Assert.Equal(0, g.Resource("hard"));
		}

		[Fact]
		public void LevelsFollowTheExpTable() {
			// The exp table puts 0 exp at level 1 and 35 at level 3; at level 1 no level-up prize
			// is due.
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
			// After the ten missions the level is 2, its prize of 5 hard has been paid (0 to 5)
			// and energy stands full at 10.
			Assert.Equal(2, g.Queries.GetLevel(g.Self.player.exp.Value));
			Assert.Equal(5, g.Queries.GetLevelUpPrize());
			Assert.Equal(5, g.Resource("hard"));
			Assert.Equal(10, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
		}

		[Fact]
		public void ConsumablesAreBoughtUsedAndLocked() {
			// time_slow goes from 3 to 7: one bought for 100 soft (1600 to 1500) and three from
			// the pack, which takes all 5 hard.
			g.Commands.BuyConsumable("time_slow", "soft");
			g.Commands.AddDebugResources("hard", 5);
			g.Commands.BuyConsumablesPack("time_slow_pack");
			Assert.Equal(7, g.Self.player.consumables["time_slow"].amount);
			Assert.Equal(1500, g.Resource("soft"));
			Assert.Equal(0, g.Resource("hard"));
			// A used consumable reports as used; a locked one refuses use until unlocked;
			// save_progress is refused here as well.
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
			// On a new player the first OpenShop event brings offer_starter alone.
			Assert.Equal(new[] { "offer_starter" }, g.Commands.TriggerOfferEvent("OpenShop"));
			g.Commands.AcceptOffer("offer_starter");
			// The price is 2000 soft; the 400 missing are paid with 4 hard.
			g.Commands.AddDebugResources("hard", 5);
			// After buying, soft is 500 and hard 1, time_slow goes from 3 to 6, and the offer
			// leaves the current offers while its accepted entry is marked bought.
			g.Commands.BuyOffer("offer_starter");
			Assert.Equal(500, g.Resource("soft"));
			Assert.Equal(1, g.Resource("hard"));
			Assert.Equal(6, g.Self.player.consumables["time_slow"].amount);
			Assert.False(g.Self.player.offers.currentOffers.ContainsKey("offer_starter"));
			Assert.True(g.Self.player.offers.acceptedOffers["offer_starter"].bought);
		}

		[Fact]
		public void AUniqueWeaponIsSoldOnlyWhileItsOfferRuns() {
			g.Commands.AddDebugResources("hard", 100);
			// Before its offer runs, the unique rifle cannot be bought even with 100 hard.
			g.Refused(() => g.Commands.BuyWeapon("rifle_r3_unique", "hard"));
			g.Commands.TriggerOfferEvent("OpenShop");
			// The offer's counter condition passes on its second event, and it is not ignorable.
			Assert.Equal(new[] { "offer_unique_rifle" }, g.Commands.TriggerOfferEvent("OpenShop"));
			g.Commands.AcceptOffer("offer_unique_rifle");
			Assert.True(g.Queries.IsAvaliableUniqueItem("rifle_r3_unique"));
			// Once the offer is accepted the unique item counts as available and is bought;
			// CheckCurrentOffers then drops the offer from the current ones.
			g.Commands.BuyWeapon("rifle_r3_unique", "hard");
			g.Commands.CheckCurrentOffers();
			Assert.False(g.Self.player.offers.currentOffers.ContainsKey("offer_unique_rifle"));
		}

		[Fact]
		public void OffersExpireLockAndComeBack() {
			g.Commands.TriggerOfferEvent("OpenShop");
			g.Commands.AcceptOffer("offer_starter");
			// Finishing an offer before its time is up keeps it; one hour later the same call
			// removes it.
			g.Commands.FinishOffer("offer_starter");
			Assert.True(g.Self.player.offers.currentOffers.ContainsKey("offer_starter"));
			g.Time += 3600000;
			g.Commands.FinishOffer("offer_starter");
			Assert.False(g.Self.player.offers.currentOffers.ContainsKey("offer_starter"));
			// While offers are locked an event triggers none.
			g.Commands.LockOffers();
			Assert.True(g.Queries.IsOffersLocked());
			Assert.Empty(g.Commands.TriggerOfferEvent("MissionFail"));
			g.Commands.UnlockOffers();
			// A repeatable video offer takes one OfferVideoAd view.
			Assert.Equal(new[] { "offer_video_energy" }, g.Commands.TriggerOfferEvent("MissionFail"));
			g.Commands.AcceptOffer("offer_video_energy");
			// Buying the video offer adds 3 extra energy and takes OfferVideoAd from 1 to 0.
			g.Commands.BuyOffer("offer_video_energy");
			Assert.Equal(3, g.Self.player.extraEnergy);
			Assert.Equal(0, g.Self.periodCounters["OfferVideoAd"].count);
		}

		[Fact]
		public void PacksAreBoughtAndCounted() {
			g.Commands.AddDebugResources("hard", 5);
			// pack_soft raises soft from 1600 to 2100 and counts one purchase; pack_once stays
			// counted once after two BuyPack calls, and the second call does not throw.
			g.Commands.BuyPack("pack_soft");
			Assert.Equal(2100, g.Resource("soft"));
			Assert.Equal(1, g.Self.boughtPacks["pack_soft"]);
			g.Commands.BuyPack("pack_once");
			g.Commands.BuyPack("pack_once");
			Assert.Equal(1800, g.Resource("soft"));
			Assert.Equal(1, g.Self.boughtPacks["pack_once"]);
		}

		[Fact]
		public void GiftsGoToFriendsAndComeBackAsServices() {
			// Sending a gift queues a createService change for the friend and spends one of five
			// gifts; a second gift to the same friend is refused.
			g.Commands.SendGift("friend", "gift_energy");
			Assert.Contains("[createService(incomingGift,user,friend:{giftId:'gift_energy',userId:'me'})]", g.LastChanges());
			Assert.Equal(4, g.Self.giftCount);
			g.Refused(() => g.Commands.SendGift("friend", "gift_soft"));
			// Service stores and uses the result at once, so s1 is gone from services and the gift
			// waits in incomings as new until AcceptIncomings.
			g.Service("s1", "incomingGift", "{\"userId\":\"friend\",\"giftId\":\"gift_soft\"}");
			Assert.False(g.Self.services.ContainsKey("s1"));
			Assert.True(g.Self.incomings["Gift"][0].isNew);
			g.Commands.AcceptIncomings("Gift");
			Assert.False(g.Self.incomings["Gift"][0].isNew);
			// Collecting gift_soft adds 50 soft (1600 to 1650) and is refused the second time; a
			// day later ResetGiftCounter refills the allowance to 5.
			g.Commands.CollectIncomingGift("friend", "gift_soft");
			Assert.Equal(1650, g.Resource("soft"));
			g.Refused(() => g.Commands.CollectIncomingGift("friend", "gift_soft"));
			g.Time += 86400000;
			g.Commands.ResetGiftCounter();
			Assert.Equal(5, g.Self.giftCount);
		}

		[Fact]
		public void WishesAskFriendsForGifts() {
			// As with gifts, a wish queues a createService for the friend, spends one of five and
			// stamps lastSentWishTime with the clock; a second wish to the same friend is refused.
			g.Commands.SendWish("friend", "gift_energy");
			Assert.Contains("[createService(incomingWish,user,friend:{userId:'me',wishId:'gift_energy'})]", g.LastChanges());
			Assert.Equal(4, g.Self.wishCount);
			Assert.Equal(g.Time, g.Self.friendExchanges["friend"].lastSentWishTime);
			g.Refused(() => g.Commands.SendWish("friend", "gift_soft"));
			// A friend's wish is answered with a gift that costs nothing.
			g.Service("w1", "incomingWish", "{\"userId\":\"friend2\",\"wishId\":\"gift_soft\"}");
			// giftCount staying at 5 shows this gift spends no allowance; it also answers and
			// removes the wish.
			g.Commands.SendGift("friend2", "gift_soft");
			Assert.Equal(5, g.Self.giftCount);
			Assert.Empty(g.Self.incomings["Wish"]);
			g.Time += 86400000;
			g.Commands.ResetWishCounter();
			Assert.Equal(5, g.Self.wishCount);
		}

		[Fact]
		public void HelpIsAskedForAndGiven() {
			// Help requests and help go out as createService changes; an incoming requestHelp is
			// listed by its queue id until SendHelp answers it, and an incoming help records the
			// friend's queue in collectiveMissionsFriends.
			g.Commands.SendHelpRequest("friend", "queue1");
			Assert.Contains("[createService(requestHelp,", g.LastChanges());
			g.Service("r1", "requestHelp", "{\"userId\":\"friend\",\"missionQueueId\":\"queue2\"}");
			Assert.Equal("queue2", g.Self.incomings["RequestHelp"][0].id);
			g.Commands.SendHelp("friend", "queue2");
			Assert.Contains("[createService(help,", g.LastChanges());
			Assert.Empty(g.Self.incomings["RequestHelp"]);
			g.Service("h1", "help", "{\"userId\":\"friend\",\"missionQueueId\":\"queue1\"}");
			Assert.Equal("queue1", g.Self.collectiveMissionsFriends["friend"]);
		}

		[Fact]
		public void PaymentsCreditTheBoughtProduct() {
			// Each payment credits its product, 50 hard and 500 soft here; the two count as two
			// IAP purchases and together add 5 to moneySpentIapPurchased.
			g.Service("p1", "payment", "{\"productId\":\"com.hunt.hard50\"}");
			g.Service("p2", "payment", "{\"productId\":\"com.hunt.softregional\"}");
			Assert.Equal(50, g.Resource("hard"));
			Assert.Equal(2100, g.Resource("soft"));
			Assert.Equal(2, g.Self.counterIapPurchased);
			Assert.Equal(5, g.Self.moneySpentIapPurchased);
			Assert.Equal(1, g.Self.paymentStatistic["com.hunt.hard50"]);
		}

		[Fact]
		public void AchievementsAreReachedAndClaimedOnce() {
			// One kill is not enough for kills level 1, so claiming is refused; the second kill
			// and ProcessAchievements reach it, and the claim raises soft to 1770, once only.
			g.Commands.DebugSetMission("S1_tutor2");
			g.Commands.FinishIntro();
			g.Commands.OnMonsterDeath("m1", "wolf_grey", "Body", 0, 10);
			g.Commands.ProcessAchievementsType("Monster");
			Assert.Equal(0, g.Self.player.achievements.achievedLevels["kills"].level);
			g.Refused(() => g.Commands.ClaimAward("kills", 1));
			g.Commands.OnMonsterDeath("m2", "wolf_grey", "Body", 0, 10);
			g.Commands.ProcessAchievements();
			Assert.Equal(1, g.Self.player.achievements.achievedLevels["kills"].level);
			g.Commands.ClaimAward("kills", 1);
			Assert.Equal(1770, g.Resource("soft"));
			g.Refused(() => g.Commands.ClaimAward("kills", 1));
		}

		[Fact]
		public void TutorialStepsTriggerAdvanceAndFinish() {
			// StartMission triggers the first base-control step; Kill moves on to the second,
			// removing the first from the session.
			g.Commands.TriggerTutorials("StartMission");
			Assert.True(g.Self.sessionTutorials["tutorial_baseControl_01"].hasTriggered);
			// The time mission step waits for a mission with a time limit.
			Assert.False(g.Self.sessionTutorials["tutorial_timeMission"].hasTriggered);
			Assert.False(g.Queries.CheckTutorialCondition("tutorial_timeMission", false));
			g.Commands.TriggerTutorials("Kill");
			Assert.False(g.Self.sessionTutorials.ContainsKey("tutorial_baseControl_01"));
			Assert.True(g.Self.sessionTutorials["tutorial_baseControl_02"].hasTriggered);
			// After FinishMission the first step is not among the finished tutorials;
			// ResetSessionTutorial on step 02 brings step 01 back into the session, and
			// RemoveTutorialStep takes it out.
			g.Commands.TriggerTutorials("FinishMission");
			Assert.DoesNotContain("tutorial_baseControl_01", g.Self.tutorials);
			g.Commands.AddTutorialStep("tutorial_baseControl_02");
			g.Commands.ResetSessionTutorial("tutorial_baseControl_02");
			Assert.True(g.Self.sessionTutorials.ContainsKey("tutorial_baseControl_01"));
			g.Commands.RemoveTutorialStep("tutorial_baseControl_01");
			Assert.False(g.Self.sessionTutorials.ContainsKey("tutorial_baseControl_01"));
			// A Resource correction adds its amount, 1600 to 1700.
			g.Commands.TutorialCorrectPlayerState("Resource", "soft", 100);
			Assert.Equal(1700, g.Resource("soft"));
		}

		[Fact]
		public void PeriodCountersRefillOnlyAfterTheirPeriod() {
			// The counter drops from 2 to 1; a reset before the period ends keeps 1, and at
			// 1500076800000, the next UTC midnight, it refills to 2.
			g.Commands.DecreasePeriodCounter("UpgradeVideoAd");
			g.Commands.ResetPeriodCounter("UpgradeVideoAd");
			Assert.Equal(1, g.Self.periodCounters["UpgradeVideoAd"].count);
			g.Time = 1500076800000;
			g.Commands.ResetPeriodCounter("UpgradeVideoAd");
			Assert.Equal(2, g.Self.periodCounters["UpgradeVideoAd"].count);
		}

		[Fact]
		public void IdentityAndTrackingAreStoredAndResourceChangesReportStats() {
			// A second Game with tzOffset 10800000 ms, three hours, reports UTC+03:00; resource
			// changes queue a stat change only after SetMellanoId, and that stat carries the
			// reason, resource and time zone.
			var east = new Game(10800000);
			Assert.Equal("UTC+03:00", east.Queries.GetTimeZone());
			east.Commands.SetRegion("RU");
			east.Commands.SetTrackingId("campaign", "source");
			Assert.Equal("RU", east.Self.player.region);
			Assert.Equal("source", east.Self.appsFlyerSource);
			east.Commands.BuyConsumable("time_slow", "soft");
			Assert.DoesNotContain("[stat(", east.LastChanges());
			east.Commands.SetMellanoId("d1");
			east.Commands.BuyConsumable("time_slow", "soft");
			Assert.Contains("reason_subtype:'time_slow',reason_type:'ConsumableBuy',resource:'Soft',timezone:'UTC+03:00'", east.LastChanges());
		}

		[Fact]
		public void ResetProgressKeepsOnlyTheIdentity() {
			// ResetProgress brings souls back to 3 whatever was added, keeps userId and
			// sessionNumber, and counts as one command.
			g.Commands.AddDebugResources("souls", 7);
			int lastId = g.Self.options.lastCommandId;
			g.Commands.ResetProgress();
			Assert.Equal(3, g.Resource("souls"));
			Assert.Equal("me", g.Self.userId);
			Assert.Equal(31, g.Self.sessionNumber);
			Assert.Equal(lastId + 1, g.Self.options.lastCommandId);
		}

		[Fact]
		public void PatternsMatchWithWildcards() {
			// A star matches any run of characters and the pattern must cover the whole id: wolf_*
			// fails on bear_wolf_grey, and wolf without a star fails on wolf_grey.
			Assert.True(g.Commands.MatchPattern("wolf_*", "wolf_grey"));
			Assert.True(g.Commands.MatchPattern("*_grey", "wolf_grey"));
			Assert.True(g.Commands.MatchPattern("wolf_grey", "wolf_grey"));
			Assert.False(g.Commands.MatchPattern("wolf_*", "bear_wolf_grey"));
			Assert.False(g.Commands.MatchPattern("wolf", "wolf_grey"));
		}
	}
}
