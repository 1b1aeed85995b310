using System;
using System.Collections.Generic;
using Xunit;
using HArray = haxe.root.Array<object>;

namespace Tests.SharedLogic {
	/// <summary>
	/// The rules the jobs rest on: whole-command rollback, command order, paying a shortfall,
	/// energy refill, offer conditions and achievement levels.
	/// </summary>
	public class RuleTests {
		readonly Game g = new Game();

		[Fact]
		public void ARefusedCommandLeavesNoTraceAndTheNextIdStaysFree() {
			int lastId = g.Context.getLastCommandId();
			// sendGift writes the allowance and the friend's record before it finds no such gift.
			g.Refused(() => g.Commands.SendGift("friend", "no_such_gift"));
			Assert.Equal(lastId, g.Context.getLastCommandId());
			Assert.Equal(0, g.Context.storage.changes.length);
			g.Commands.SendGift("friend", "gift_soft");
			Assert.Equal(lastId + 1, g.Context.getLastCommandId());
		}

		[Fact]
		public void CommandsRunInIdOrderAndNeverBackInTime() {
			int next = g.Context.getLastCommandId() + 1;
			Assert.ThrowsAny<Exception>(() => g.Context.execute(next + 1, g.Time, "lockOffers", new HArray()));
			Assert.ThrowsAny<Exception>(() => g.Context.execute(next, g.Time - 1, "lockOffers", new HArray()));
			g.Context.execute(next, g.Time, "lockOffers", new HArray());
			Assert.ThrowsAny<Exception>(() => g.Context.execute(next, g.Time, "unlockOffers", new HArray()));
			Assert.True(g.Queries.IsOffersLocked());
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
			Assert.Equal(2000, g.Int("self", "player", "achievements", "resourceSpent", "soft"));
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
			Assert.NotNull(g.Get("self", "player", "offers", "currentOffers", "offer_starter"));
		}

		[Fact]
		public void AchievementLevelsFollowProgressAcrossSeveralThresholds() {
			g.Commands.DebugSetMission("S1_contract_a");
			g.Commands.FinishIntro();
			for (int i = 0; i < 3; i++) {
				g.Commands.OnMonsterDeath("m" + i, "wolf_grey", "Body", 0, 10);
			}
			g.Commands.ProcessAchievementsType("Monster");
			object kills = g.Get("self", "player", "achievements", "achievedLevels", "kills");
			Assert.Equal(2, haxe.lang.Runtime.toInt(Game.Field(kills, "level")));
			Assert.Equal(2, ((haxe.root.Array) Game.Field(kills, "gain")).length);
			g.Commands.ClaimAward("kills", 2);
			g.Commands.ClaimAward("kills", 1);
			g.Refused(() => g.Commands.ClaimAward("kills", 3));
			// Spending currency counts for a ResourceSpend achievement.
			g.Commands.BuyPack("pack_once");
			g.Commands.ProcessAchievementsType("ResourceSpend");
			Assert.Equal(1, g.Int("self", "player", "achievements", "achievedLevels", "spender", "level"));
		}
	}
}
