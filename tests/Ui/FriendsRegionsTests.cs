using Elravan.Gui;
using Elravan.Locale;
using Evtedor.SharedLogic;
using MH;
using Tests.Boot;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;
using static Tests.Ui.MapShopFriendsTests;

namespace Tests.Ui {
	/// <summary>The menu's friends (with the social SDK and the server stand-in's players) and a region's download, from the real start.</summary>
	[Collection("Framework")]
	public class FriendsRegionsTests {
		[Fact]
		public void AFacebookFriendIsListedWithHerProgressAndExchangesGiftsAndWishes() {
			using (var game = new StartedGame()) {
				var menu = Object.FindObjectOfType<StartMenu>();
				menu.FacebookLogIn();
				Host.RunFrame();
				game.Gui.TryGet<FacebookLoginController>().OnLoginClick();
				// The login loads the friends the server knows.
				Assert.True(game.RunUntil(() => game.Resolve<Evtedor.Social.PlayerInfoManager>().GetFriends().Count == 1));

				menu.OpenFriends();
				var friends = game.Gui.TryGet<FriendsController>();
				var list = Field<Transform>(friends, "_friendsCollection");
				Assert.True(game.RunUntil(() => list.childCount == 1));
				var row = list.GetChild(0).GetComponent<FriendItemController>();
				var logic = game.Resolve<ISharedLogic>();
				// The counters show the gifts and wishes left.
				Assert.Equal(Locale.TryGet("gifts_left", logic.Data.self.giftCount), Field<FormatTextLocalize>(friends, "_presentAmount").GetComponent<Text>().text);
				Assert.Equal(Locale.TryGet("wishes_left", logic.Data.self.wishCount), Field<FormatTextLocalize>(friends, "_requestAmount").GetComponent<Text>().text);
				Assert.Equal("Anna", Field<Text>(row, "_name").text);
				Assert.StartsWith(Elravan.Locale.Locale.TryGet(logic.Defs.missions["S1_m3"].name), Field<Text>(row, "_missionProgress").text);
				// Her wish, handed to a new player with her gift, offers a gift in answer.
				Assert.True(Field<Button>(row, "_presentByRequestBtn").gameObject.activeSelf);

				int extra = logic.Data.self.player.extraEnergy;
				row.CollectOneEnergy();
				Assert.Equal(extra + logic.Defs.friendExchangeProducts["gift_energy"].amount, logic.Data.self.player.extraEnergy);
				int gifts = logic.Data.self.giftCount, wishes = logic.Data.self.wishCount.Value;
				row.SendOneEnergy();
				row.WishOnEnergy();
				Assert.True(game.RunUntil(() => logic.Data.self.giftCount == gifts - 1 && logic.Data.self.wishCount == wishes - 1));
			}
		}

		[Fact]
		public void ARegionsBundleDownloadsFromTheServer() {
			using (var game = new StartedGame()) {
				string loaded = null;
				game.Gui.Show<DownloadRegionScreen>(DisplayMode.Popup).Init("region_b", name => loaded = name);
				Assert.True(game.RunUntil(() => loaded != null));
				Assert.Equal("region_b", loaded);
			}
		}
	}
}
