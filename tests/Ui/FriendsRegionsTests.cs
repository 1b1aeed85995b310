using System.Linq;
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
				Assert.Equal("Gifts left: " + logic.Data.self.giftCount, Field<FormatTextLocalize>(friends, "_presentAmount").GetComponent<Text>().text);
				Assert.Equal("Wishes left: " + logic.Data.self.wishCount, Field<FormatTextLocalize>(friends, "_requestAmount").GetComponent<Text>().text);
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

		/// <summary>The menu's Facebook login, as the player signs in: the login dialog's button, until signed in.</summary>
		static void LogIn(StartedGame game) {
			Object.FindObjectOfType<StartMenu>().FacebookLogIn();
			Host.RunFrame();
			game.Gui.TryGet<FacebookLoginController>().OnLoginClick();
			Assert.True(game.RunUntil(() => Elravan.Social.SocialManager.Instance.IsLoggedIn(Elravan.Social.SocialPlatform.Facebook)));
		}

		/// <summary>Friends from the menu, signed in, once the friend (Anna) is listed: her row.</summary>
		static FriendItemController OpenFriends(StartedGame game) {
			Object.FindObjectOfType<StartMenu>().OpenFriends();
			var list = Field<Transform>(game.Gui.TryGet<FriendsController>(), "_friendsCollection");
			Assert.True(game.RunUntil(() => list.childCount == 1));
			return list.GetChild(0).GetComponent<FriendItemController>();
		}

		/// <summary>The help request a new player gets comes from a Facebook friend: her row offers Help, which answers it.</summary>
		[Fact]
		public void AListedFriendsHelpRequestShowsItsHelpButtonAndHelpingSendsIt() {
			using (var game = new StartedGame()) {
				var requests = new System.Collections.Concurrent.ConcurrentQueue<string>();
				LogIn(game);
				Assert.True(game.RunUntil(() => game.Resolve<Evtedor.Social.PlayerInfoManager>().GetFriends().Count == 1));
				var row = OpenFriends(game);
				Assert.True(Field<GameObject>(row, "_HelpPanel").activeSelf);
				var logic = game.Resolve<ISharedLogic>();
				game.Server.Requested += requests.Enqueue;
				row.Help();
				evtedor.slapi.stateTypes.IncomingInfo[] help;
				Assert.False(logic.Data.self.incomings.TryGetValue("RequestHelp", out help) && help.Any(i => i.senderId == "u_friend_1"));
				Assert.True(game.RunUntil(() => requests.Contains("POST batch?platform=develop&lang=en")));
			}
		}

		[Fact]
		public void AFriendsPictureLoadsFromTheServerWithNoCrashReport() {
			using (var game = new StartedGame()) {
				var requests = new System.Collections.Concurrent.ConcurrentQueue<string>();
				game.Server.Requested += requests.Enqueue;
				LogIn(game);
				Assert.True(game.RunUntil(() => game.Resolve<Evtedor.Social.PlayerInfoManager>().GetFriends().Count == 1));
				var row = OpenFriends(game);
				Assert.True(game.RunUntil(() => Field<Image>(row, "_icon").sprite != null));
				Assert.DoesNotContain(requests, r => r.StartsWith("POST crash") && System.Uri.UnescapeDataString(r).Contains("Load Failed"));
			}
		}

		/// <summary>Friends opened while the login's friends are being linked: their data is complete when the player infos arrive.</summary>
		[Fact]
		public void OpeningFriendsWhileTheLoginsFriendsAreLinkedLogsNoException() {
			using (var game = new StartedGame()) {
				bool linking = false;
				var exceptions = new System.Collections.Generic.List<string>();
				Application.logMessageReceived += (text, stack, type) => {
					linking |= text == "start link task";
					if (type == LogType.Exception && text.StartsWith("InvalidOperationException")) exceptions.Add(text);
				};
				LogIn(game);
				Assert.True(game.RunUntil(() => linking));
				OpenFriends(game);
				Assert.True(game.RunUntil(() => game.Resolve<Evtedor.Social.PlayerInfoManager>().GetFriends().Count == 1));
				game.RunFor(0.5);
				Assert.Empty(exceptions);
			}
		}
	}
}
