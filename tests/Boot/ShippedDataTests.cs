using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Elravan.Gui;
using Elravan.Locale;
using Evtedor.Gui.Controllers;
using Evtedor.Mellano;
using MH;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Tests.Boot {
	/// <summary>What the shipped config, locales and stand-ins give the game from the real start.</summary>
	[Collection("Framework")]
	public class ShippedDataTests {
		/// <summary>In Russian (the language the player chose before), the quit dialog is Russian, and so is every text of the English locale.</summary>
		[Fact]
		public void InRussianTheQuitDialogAndEveryEnglishTextShowInRussian() {
			using (new StartedGame(game => PlayerPrefs.SetString("locale", "ru"))) {
				GuiManagerBase.Current.TryGet<StartMenu>().OnAndroidBackButton();
				var dialog = GuiManagerBase.Current.TryGet<SimpleDialog>();
				Assert.Equal("Выход", dialog._title.text);
				Assert.Equal("Выйти из игры?", dialog._controls._textMiddle.text);
				var english = JsonNode.Parse(File.ReadAllText(Path.Combine(StartedGame.Assets(), "Locales", "en.json"))).AsObject();
				Assert.Empty(english.Select(t => t.Key).Where(key => Locale.TryGet(key) == key));
			}
		}

		/// <summary>With the shipped config's analytics on, the session's start event goes to the server with the distinct id it gave.</summary>
		[Fact]
		public void ASessionStartSendsItsAnalyticsEventWithTheServersDistinctId() {
			var tracked = new ConcurrentQueue<JsonObject>();
			using (new StartedGame(game => game.Server.Tracked += tracked.Enqueue)) {
				Assert.Contains(tracked, t => (string) t["request"] == "get_distinct");
				Assert.Contains(tracked, t => (string) t["request"] == "track_event" && (int) t["data"]["event_id"] == (int) MellanoEventType.SessionFirstInit
					&& ((string) t["data"]["distinct_id"]).StartsWith("d"));
			}
		}

		/// <summary>In a zone half an hour behind whole hours, the start event's times are UTC seconds and its offset reads "-03:30".</summary>
		[Fact]
		public void TheStartEventCarriesUtcTimesAndTheLocalOffset() {
			var tracked = new ConcurrentQueue<JsonObject>();
			string zone = System.Environment.GetEnvironmentVariable("TZ");
			System.Environment.SetEnvironmentVariable("TZ", "America/St_Johns");
			System.TimeZoneInfo.ClearCachedData();
			try {
				using (new StartedGame(game => game.Server.Tracked += tracked.Enqueue)) {
					var data = tracked.First(t => (string) t["request"] == "track_event" && (int) t["data"]["event_id"] == (int) MellanoEventType.SessionFirstInit)["data"];
					long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
					Assert.InRange((long) data["logged_at"], now - 600, now);
					Assert.InRange((long) data["client_timestamp"], now - 600, now);
					Assert.Equal("-03:30", (string) data["timezone"]);
				}
			} finally {
				System.Environment.SetEnvironmentVariable("TZ", zone);
				System.TimeZoneInfo.ClearCachedData();
			}
		}

		[Fact]
		public void APauseLogsTheRemindersItSchedules() {
			using (var game = new StartedGame()) {
				var log = new List<string>();
				Application.logMessageReceived += (text, stack, type) => log.Add(text);
				Host.SetPaused(true);
				Assert.Contains(log, l => l.StartsWith("[Android stand-in] com.elravan.LocalNotifications.LocalNotification.ScheduleNotification(notification_mia_3, " + Locale.TryGet("notification_mia_3")));
			}
		}
	}
}
