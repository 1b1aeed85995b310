/*
 * Drives a fully started game from its menu with engine frames and checks what the boot leaves
 * behind: the options and a language switch, the map, pausing and resuming, upgrade reminders,
 * crash reports, a refused store purchase, and starts made after a step on the fresh app folder.
 * Most tests use StartedGame for a running game and its server. StartAfter repeats that start by
 * hand, so a step can write into the app folder before Example.Program.Run. Tests listen on
 * Application.logMessageReceived or the server's Requested event, then run frames until the
 * expected line arrives.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Elravan.Locale;
using Elravan.Payments;
using Evtedor;
using Evtedor.Gui.Controllers;
using Evtedor.SharedLogic;
using MH;
using MH.PremiumShop;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;
using static Tests.Ui.MapShopFriendsTests;

namespace Tests.Boot {
	/// <summary>What the start builds and hands on, from the menu that the example's start reaches.</summary>
	[Collection("Framework")]
	public class StartTests {
		/// <summary>Runs frames until the reloaded game is back in its menu, with one Core and one of each of its managers.</summary>
		static void AssertReloadedIntoTheMenu() {
			bool loaded = false;
			// Any message equal to "Location loaded" sets the flag, and the |= keeps it set
			// whatever messages follow.
			Application.logMessageReceived += (text, stack, type) => loaded |= text == "Location loaded";
			var deadline = DateTime.UtcNow.AddSeconds(30);
			// The loop stops on the flag or after 30 real seconds, whichever comes first; the
			// assert below tells the two apart.
			while (!loaded && DateTime.UtcNow < deadline) {
				Host.RunFrame();
				Thread.Sleep(2);
			}
			Assert.True(loaded);
			Assert.Equal(GameState.Menu, GameStateManager.GameState);
			// A few extra frames let the reloaded scene settle, so that a second Core or manager
			// left over from before the reload would be counted beside the new one.
			Host.RunFrames(5);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<Evtedor.Core>());
			Assert.Single(UnityEngine.Object.FindObjectsOfType<Elravan.Notifications.LocalNotificationManager>());
			Assert.Single(UnityEngine.Object.FindObjectsOfType<QualityManager>());
		}

		[Fact]
		public void OptionsShowTheAccountAndALanguageChangeReloadsIntoTheMenuInThatLanguage() {
			using (var game = new StartedGame()) {
				game.Gui.TryGet<StartMenu>().OnOptionsButton();
				var options = game.Gui.TryGet<OptionsDialog>();
				// The version text only has to contain the configured version, while the user id
				// text must equal the localized label filled with the logic's user id.
				Assert.Contains(Evtedor.Configuration.Config.Instance.Version, Field<Text>(options, "_versionText").text);
				Assert.Equal(Locale.TryGet("user_id_label", game.Resolve<ISharedLogic>().Data.self.userId), Field<Text>(options, "_userIdText").text);
				// Passing true also finds inactive items, so every supported locale must have
				// exactly one item.
				var items = options.GetComponentsInChildren<LanguageItem>(true);
				Assert.Equal(Locale.Supported.Count, items.Length);
				// The first item whose locale differs from the current one is taken, so the click
				// is a real change of language.
				var other = items.First(i => Field<LocaleInfo>(i, "_info").Shortcut != Locale.Current.Shortcut);
				other.OnClick();
				// The change is confirmed in a SimpleDialog, and pressing yes starts the reload.
				game.Gui.TryGet<SimpleDialog>()._controls._yesButton.onClick.Invoke();
				AssertReloadedIntoTheMenu();
				Assert.Equal(Field<LocaleInfo>(other, "_info").Shortcut, Locale.Current.Shortcut);
			}
		}

		/// <summary>The map opens on the first region, with a page for each region: the locked ones show their background.</summary>
		[Fact]
		public void GoOpensTheMap() {
			using (var game = new StartedGame()) {
				// Errors and exceptions logged while the map builds are collected here and must be
				// absent at the end.
				var errors = new ConcurrentQueue<string>();
				Application.logMessageReceived += (text, stack, type) => {
					if (type == LogType.Exception || type == LogType.Error) errors.Enqueue(text);
				};
				game.Gui.TryGet<StartMenu>().OnGoButton();
				var map = game.Gui.TryGet<GlobalMapController>();
				var pages = Field<GridLayoutGroup>(map, "_regionsGrid").transform;
				// Frames run until the grid has three pages, then 0.2 more real seconds, so errors
				// from the pages' setup are logged before the check.
				Assert.True(game.RunUntil(() => pages.childCount == 3));
				game.RunFor(0.2);
				Assert.Empty(errors);
				Assert.Equal("region_a", GlobalMapController.LastSelectedRegionId);
				// Only the first region gets a RegionController in _regions.
				Assert.Equal(new[] { "region_a" }, Field<System.Collections.Generic.Dictionary<string, RegionController>>(map, "_regions").Keys);
				var backgrounds = Field<Texture[]>(map, "_regionBackgrounds");
				// Pages 1 and 2 are locked: they carry no controller, only a RawImage showing the
				// background at the same index.
				for (int i = 1; i < 3; i++) {
					Assert.Null(pages.GetChild(i).GetComponent<RegionController>());
					Assert.Same(backgrounds[i], pages.GetChild(i).GetComponentInChildren<RawImage>().texture);
				}
			}
		}

		[Fact]
		public void PausingFlushesTheBatchAndAResumeAfterTheSleepTimeReloadsIntoTheMenu() {
			using (var game = new StartedGame()) {
				var requests = new ConcurrentQueue<string>();
				game.Server.Requested += requests.Enqueue;
				// No sleep time, so any pause is longer.
				Evtedor.Configuration.Config.Instance.AppendConfig("{\"reloadSleepTime\":0}");
				// A command is run first so that the pause has a batch to flush.
				game.Resolve<ISharedLogic>().Commands.OnTimeElapsed();
				Host.SetPaused(true);
				// No frame runs while paused, so only the flush can send the batch.
				Assert.True(SpinWait.SpinUntil(() => requests.Any(r => r.StartsWith("POST batch")), 5000));
				Host.SetPaused(false);
				// With a sleep time of 0, resuming after the pause must reload the game into the
				// menu.
				AssertReloadedIntoTheMenu();
			}
		}

		/// <summary>An upgrade of 10 minutes bought 400 seconds ago: its reminder comes in the 200 seconds left.</summary>
		[Fact]
		public void PausingDuringAnUpgradeSetsItsReminderForTheTimeLeft() {
			using (var game = new StartedGame()) {
				var delays = new ConcurrentQueue<long>();
				// Group 1 captures the delay passed to the logged ScheduleNotification call for an
				// upgrade-finished reminder.
				var reminder = new Regex("ScheduleNotification\\(notification_upgrade_finished_.*, (\\d+), 0, 0\\)$");
				Application.logMessageReceived += (text, stack, type) => {
					var m = reminder.Match(text);
					if (m.Success) delays.Enqueue(long.Parse(m.Groups[1].Value));
				};
				game.Resolve<ISharedLogic>().Commands.BuyWeaponUpgrade("crossbow_r1_standart", "crossbow_damage_1", "soft");
				var clock = game.Resolve<Elravan.Common.TimeProvider>();
				// The clock moves 400000 forward, so 600000 − 400000 = 200000 remain of the
				// 10-minute upgrade.
				clock.Sync(clock.GetTime() + 400000);
				Host.SetPaused(true);
				Host.SetPaused(false);
				// Exactly one reminder must be scheduled during the pause and resume.
				long delay = Assert.Single(delays);
				// The lower bound allows for the real time that passes between the buy and the
				// pause; the upper bound is the 200000 left.
				Assert.InRange(delay, 190000, 200000);
			}
		}

		[Fact]
		public void AForcedCrashIsReportedWithTheUserAndSession() {
			using (var game = new StartedGame()) {
				var requests = new ConcurrentQueue<string>();
				game.Server.Requested += requests.Enqueue;
				string userId = game.Resolve<ISharedLogic>().Data.self.userId;
				string config = Path.Combine(Application.persistentDataPath, "config.json");
				// The closing brace is trimmed and re-added after the new key, so {"baseUrl":"…"}
				// becomes {"baseUrl":"…","forceCrash":"AfterInit"}.
				File.WriteAllText(config, File.ReadAllText(config).TrimEnd('}') + ",\"forceCrash\":\"AfterInit\"}");
				// The reload reads the changed config, so the crash comes after init.
				GameStateManager.ReloadApp("test");
				// The report must carry the forced error, the logged-in user id and a session id
				// of the form s plus digits; the request is unescaped before it is matched.
				var report = new Regex("^POST crash\\?.*&error_id=[^&]*Forced crash&user_id=" + userId + "&session_id=s\\d+&");
				Assert.True(game.RunUntil(() => requests.Any(r => report.IsMatch(Uri.UnescapeDataString(r))), 30));
				// The crashed start stays half done until the next reload, which frees its location load.
				GameStateManager.ReloadApp("test over");
			}
		}

		[Fact]
		public void TheBankOffersARealMoneyItemWithItsProductAndTheStoreRefusesItsPurchase() {
			using (var game = new StartedGame()) {
				var requests = new ConcurrentQueue<string>();
				game.Server.Requested += requests.Enqueue;
				var logic = game.Resolve<ISharedLogic>();
				int hard = logic.Data.self.player.resources["hard"];
				bool refused = false;
				// The flag is set only when the failed product is com.hunt.hard50.
				game.Resolve<PaymentManager>().PurchaseFailed += payment => refused = payment.ProductId == "com.hunt.hard50";
				game.Gui.TryGet<GameInfoPanel>().OnPurchaseClick();
				// Items with null Data are skipped, and exactly one item may be named hard_50.
				var item = game.Gui.TryGet<PremiumShopScreen>().GetComponentsInChildren<PremiumShopItem>().Single(i => i.Data != null && i.Data.name == "hard_50");
				Assert.Equal("com.hunt.hard50", item.Data.productId);
				item.OnItemClick();
				Assert.True(game.RunUntil(() => refused));
				// Half a second more of frames, so that a late grant of hard currency or a
				// payments request would show in the checks below.
				game.RunFor(0.5);
				Assert.Equal(hard, logic.Data.self.player.resources["hard"]);
				Assert.DoesNotContain(requests, r => r.StartsWith("POST payments"));
			}
		}

		/// <summary>Starts the game as StartedGame does, after the given step on the fresh app folder; runs the test on the start's outcome.</summary>
		static void StartAfter(Action prepare, Action<string, ConcurrentQueue<string>> test) {
			// Binding to port 0 makes the system pick a free port; the port is read, then released
			// for the server.
			var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int port = ((System.Net.IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			using (var server = new GameServer.GameServer(port, StartedGame.Assets())) {
				var requests = new ConcurrentQueue<string>();
				server.Requested += requests.Enqueue;
				server.Start();
				// Prepare resets the engine, writes the local config pointing at this port and
				// registers the main scene.
				StartedGame.Prepare(port);
				try {
					// The step runs after Prepare, so it writes into the fresh app folder and not
					// into one that Prepare would overwrite.
					prepare();
					test(Example.Program.Run(TimeSpan.FromSeconds(60)), requests);
				} finally {
					// The engine is emptied even when the test fails, and before the server is
					// disposed.
					Host.Reset();
				}
			}
		}

		[Fact]
		public void RefusedStoredCredentialsAreClearedSoTheNextStartRegistersAgain() {
			// The sign-in of an account the server no longer knows.
			StartAfter(() => PlayerPrefs.SetString("authData", JsonFx.Json.JsonWriter.Serialize(new Elravan.Auth.AuthData("gone", "key"))), (outcome, requests) => {
				Assert.EndsWith(":AT). Check your connection; the game will restart.", outcome);
				// Pressing OK restarts the game; reaching the menu again shows that the next start
				// registers a new account.
				Elravan.Gui.GuiManagerBase.Current.TryGet<SimpleDialog>()._controls._okButton.onClick.Invoke();
				AssertReloadedIntoTheMenu();
			});
		}

		[Fact]
		public void TheStartReportsThePreviousSessionsCrashWithItsUserAndSession() {
			// What the crash handler saved when the previous session ended in a crash.
			StartAfter(() => File.WriteAllText(Path.Combine(Application.persistentDataPath, "session_info.json"),
				"{\"userId\":\"u7\",\"sessionId\":\"s9\",\"errorId\":\"Boom\",\"pausedBeforeExit\":false}"), (outcome, requests) =>
				Assert.Contains(requests, r => r.StartsWith("POST crash?") && Uri.UnescapeDataString(r).Contains("&error_id=Boom&user_id=u7&session_id=s9&")));
		}
	}
}
