using Elravan.Server;
using evtedor.slapi.stateTypes;
using Xunit;

namespace Tests.SharedLogic {
	/// <summary>
	/// The rules the jobs rest on: whole-command rollback and the next id, paying a shortfall,
	/// energy refill, offer conditions and achievement levels.
	/// </summary>
	public class RuleTests {
		readonly Game g = new Game();

		[Fact]
		public void ARefusedCommandLeavesNoTraceAndTheNextCommandTakesTheNextId() {
			int lastId = g.Self.options.lastCommandId;
			// sendGift writes the allowance and the friend's record before it finds no such gift;
			// a record left behind would refuse the next gift to the same friend.
			g.Refused(() => g.Commands.SendGift("friend", "no_such_gift"));
			g.Time += 1000;
			g.Commands.SendGift("friend", "gift_soft");
			BatchItem item = Assert.Single(g.Batch());
			Assert.Equal(lastId + 1, item.Id);
			Assert.Equal(g.Time, item.Time);
			Assert.Equal("sendGift", item.Name);
			Assert.Equal("[\"friend\",\"gift_soft\"]", item.Args);
			Assert.Equal(4, g.Self.giftCount);
			Assert.Equal(lastId + 1, g.Self.options.lastCommandId);
		}

		[Fact]
		public void AShortfallIsPaidInHardCurrencyOnlyWhereAllowedAndOnlyIfThereIsEnough() {
			g.Commands.TriggerOfferEvent("OpenShop");
			g.Commands.AcceptOffer("offer_starter");
			// 400 soft short and no hard to cover it.
			g.Refused(() => g.Commands.BuyOffer("offer_starter"));
			g.Commands.AddDebugResources("hard", 3);
			g.Refused(() => g.Commands.BuyOffer("offer_starter"));
			// Packs take no hard currency for a shortfall.
			g.Commands.AddDebugResources("soft", -1600);
			g.Refused(() => g.Commands.BuyPack("pack_once"));
			g.Commands.AddDebugResources("hard", 1);
			g.Commands.AddDebugResources("soft", 1600);
			g.Commands.BuyOffer("offer_starter");
			Assert.Equal(0, g.Resource("hard"));
			Assert.Equal(2000, g.Self.player.achievements.resourceSpent["soft"]);
		}

		[Fact]
		public void EnergyRefillsOverTimeAndIsCountedOnce() {
			for (int i = 0; i < 5; i++) {
				g.Commands.DebugSpendEnergy();
			}
			Assert.Equal(5, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			// Two and a half refill periods later two points are back and half a point is on its way.
			g.Time += 1500000;
			Assert.Equal(7, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			g.Commands.DebugSpendEnergy();
			Assert.Equal(6, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			Assert.Equal(7, g.Queries.GetEnergyAmountOnLastSpent(g.Time + 300000));
			Assert.Equal(10, g.Queries.GetEnergyAmountOnLastSpent(g.Time + 86400000));
			g.Commands.AddOneEnergyByAd();
			Assert.Equal(7, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
		}

		[Fact]
		public void OffersTriggerOnlyWhileTheirConditionsHold() {
			Assert.Equal(new[] { "offer_starter" }, g.Commands.TriggerOfferEvent("OpenShop"));
			// Owning the rifle fails the rifle offer's condition, whatever its event counter says.
			g.Commands.TutorialCorrectPlayerState("Weapon", "rifle_r3_unique", 1);
			Assert.Empty(g.Commands.TriggerOfferEvent("OpenShop"));
			Assert.Empty(g.Commands.TriggerOfferEvent("OpenShop"));
			g.Refused(() => g.Commands.AcceptOffer("offer_unique_rifle"));
			g.Commands.AcceptOffer("offer_starter");
			g.Commands.StartSession(0);
			// An accepted one-time offer does not come back in a later session.
			Assert.Empty(g.Commands.TriggerOfferEvent("OpenShop"));
			Assert.True(g.Self.player.offers.currentOffers.ContainsKey("offer_starter"));
		}

		[Fact]
		public void AchievementLevelsFollowProgressAcrossSeveralThresholds() {
			g.Commands.DebugSetMission("S1_contract_a");
			g.Commands.FinishIntro();
			for (int i = 0; i < 3; i++) {
				g.Commands.OnMonsterDeath("m" + i, "wolf_grey", "Body", 0, 10);
			}
			g.Commands.ProcessAchievementsType("Monster");
			AchievementState kills = g.Self.player.achievements.achievedLevels["kills"];
			Assert.Equal(2, kills.level);
			Assert.Equal(2, kills.gain.Length);
			g.Commands.ClaimAward("kills", 2);
			g.Commands.ClaimAward("kills", 1);
			g.Refused(() => g.Commands.ClaimAward("kills", 3));
			// Spending currency counts for a ResourceSpend achievement.
			g.Commands.BuyPack("pack_once");
			g.Commands.ProcessAchievementsType("ResourceSpend");
			Assert.Equal(1, g.Self.player.achievements.achievedLevels["spender"].level);
		}
	}
}
