using Elravan.Server;
using Xunit;

namespace Tests.SharedLogic {
	/// <summary>
	/// The rules the jobs rest on: whole-command rollback and the next id, energy refill and offer
	/// conditions.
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
		public void EnergyRefillsOverTimeAndIsCountedOnce() {
			for (int i = 0; i < 5; i++) {
				g.Commands.DebugSpendEnergy();
			}
			Assert.Equal(5, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			// Two and a half refill periods later the stored amount is still that of the last spend;
			// the next spend stores the two points back and keeps the half point on its way.
			g.Time += 1500000;
			Assert.Equal(5, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			g.Commands.DebugSpendEnergy();
			Assert.Equal(6, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
			g.Time += 300000;
			g.Commands.AddOneEnergyByAd();
			Assert.Equal(8, g.Queries.GetEnergyAmountOnLastSpent(g.Time));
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
	}
}
