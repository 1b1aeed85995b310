/*
 * Tests of the in-mission, story, achievement and back-navigation screens. Most start a real hunt,
 * play S1_m3 past its intro and drive a screen that the game opened or that Show opened. Hunts end
 * by running out the clock: after a kill for the restart offer, without one for the results
 * screen. The last four tests build a UiGame and set up only what their screen needs.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using Evtedor.Initialization;
using Evtedor.Models;
using MH;
using MH.Trigger;
using MH.Tutorial;
using Tests.Gameplay;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;
using static Tests.Ui.MapShopFriendsTests;

namespace Tests.Ui {
	/// <summary>The screens of a mission, of the story and of the achievements, opened as the game opens them.</summary>
	[Collection("Framework")]
	public class MissionScreensTests {
		/// <summary>A loading queue part-way through a bundle.</summary>
		class Queue : ILoadingQueue {
			/// <summary>
			/// Both are set by the test, so the loading screen is fed a fixed progress and bundle
			/// name.
			/// </summary>
			public float Progress { get; set; }
			public string CurrentBundle { get; set; }
		}

		/// <summary>Opens a screen in the mission as the game's code does and runs a frame, so that its Start has run.</summary>
		static T Show<T>(Hunt h, DisplayMode mode = DisplayMode.Dialog) where T : GuiControllerBase {
			var screen = h.Gui.Show<T>(mode);
			Host.RunFrame();
			return screen;
		}

		/// <summary>With a kill made, the hunt's time runs out: the game offers the restart.</summary>
		static ConsumableRestartHuntScreen RestartOffer(Hunt h) {
			// The kill is a 1000-point head hit on the first monster, and 120 s runs the clock
			// out. The extra frame lets the offer screen run its Start before it is returned.
			h.Hit(h.Monsters[0], BodyPartType.Head, 1000);
			h.PassTime(120);
			Assert.True(h.Game.RunUntil(() => h.Gui.TryGet<ConsumableRestartHuntScreen>() != null));
			Host.RunFrame();
			return h.Gui.TryGet<ConsumableRestartHuntScreen>();
		}

		/// <summary>
		/// Returns 0 for a consumable with no entry, so a used-up save reads 0 whether or not its
		/// entry remains.
		/// </summary>
		static int Consumable(Hunt h, string id) {
			evtedor.slapi.stateTypes.ConsumableState state;
			return h.Logic.Data.self.player.consumables.TryGetValue(id, out state) ? state.amount : 0;
		}

		[Fact]
		public void AFailedHuntRestartsWithAnOwnedSaveAndTheClosedScreenDeclaresDefeat() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				h.Logic.Commands.AddDebugResources("hard", 10);
				// Ten hard buys the one save_progress that the offer's Use spends.
				h.Logic.Commands.BuyConsumable("save_progress", "hard");
				var screen = RestartOffer(h);
				// The game answers Continue at once by reloading the location into its intro.
				var states = new List<MissionState>();
				// The listener is attached before OnUse so that the Continue change is caught.
				h.Mission.OnMissionStateChanged += states.Add;
				screen.OnUse();
				Assert.Contains(MissionState.Continue, states);
				Assert.Equal(0, Consumable(h, "save_progress"));

				// After the reload's intro and a second failure, closing the offer must raise
				// OnCancel, set Defeat and remove the screen.
				h.WaitForIntro();
				h.CloseIntro();
				screen = RestartOffer(h);
				bool cancelled = false;
				screen.OnCancel += () => cancelled = true;
				screen.OnClickClose();
				Assert.True(cancelled);
				Assert.Equal(MissionState.Defeat, h.Mission.State);
				Assert.Null(h.Gui.TryGet<ConsumableRestartHuntScreen>());
			}
		}

		[Fact]
		public void WithNoAdTheRestartByAdButtonIsOffAndAClickRestartsNothing() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				var screen = RestartOffer(h);
				Assert.False(Field<Button>(screen, "_showAdbtn").interactable);
				var state = h.Mission.State;
				// Calling the disabled button's handler directly must leave both the mission state
				// and the screen as they were.
				screen.RestartByAd();
				Assert.Equal(state, h.Mission.State);
				Assert.NotNull(h.Gui.TryGet<ConsumableRestartHuntScreen>());
			}
		}

		[Fact]
		public void TheResultsOfALostHuntShowTheFailRewardAndTheLoseButtons() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				// No kill is made, so the timeout brings the results screen rather than the
				// restart offer.
				h.PassTime(120);
				Assert.True(h.Game.RunUntil(() => h.Gui.TryGet<MissionResultsScreen>() != null));
				Host.RunFrame();
				var results = h.Gui.TryGet<MissionResultsScreen>();
				Assert.False(Field<GameObject>(results, "_winButtonsGO").activeSelf);
				Assert.True(Field<GameObject>(results, "_loseButtonsGO").activeSelf);
				// A lost hunt lists a single reward row and shows the mission's energy cost.
				Assert.Equal(1, Field<Transform>(results, "_missionRewardCollection").childCount);
				Assert.Equal(h.Mission.CurrentMissionDef.energyCost.ToString(), Field<Text>(results, "_energyCost").text);
			}
		}

		[Fact]
		public void ThePauseScreenResumesTheGameAndAsksBeforeLeaving() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				h.Gui.TryGet<IngameHUD>().OnPauseClicked();
				Host.RunFrame();
				var pause = h.Gui.TryGet<PauseScreen>();
				Assert.True(Field<Text>(pause, "_timerText").gameObject.activeSelf);
				pause.ExitMission();
				Assert.NotNull(h.Gui.TryGet<SimpleDialog>());
				// Leaving asks first through a SimpleDialog; Android back then resumes the game.
				pause.OnAndroidBackButton();
				Assert.False(h.Game.Resolve<GamePause>().IsPaused);
			}
		}

		[Fact]
		public void TheHudCountsKillsShowsTheTimeLeftAndPausesTheGame() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				var hud = h.Gui.TryGet<IngameHUD>();
				// Nine and a half seconds on, and the frames' own real time under half a second: 110 whole seconds left.
				var clock = h.Game.Resolve<Elravan.Common.TimeProvider>();
				clock.Sync(clock.GetTime() + 9500);
				Host.RunFrame();
				// With no kill yet, the counter reads 0 of 3.
				Assert.Equal("0/3", Field<Text>(hud, "_levelCount").text);
				Assert.Equal("01:50", Field<Text>(hud, "_levelTime").text);
				hud.OnPauseClicked();
				Assert.True(h.Game.Resolve<GamePause>().IsPaused);
			}
		}

		[Fact]
		public void ALoadingScreenNamesTheBundleBeingLoadedAndFillsItsBarAtTheEnd() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				var screen = Show<LoadLocationScreen>(h, DisplayMode.MenuLayer);
				// A progress of 1 must fill the bar, and the bundle's name appears through its
				// localisation after one frame.
				var queue = new Queue { Progress = 1f, CurrentBundle = "region_a" };
				screen.SetProgressProvider(queue);
				Host.RunFrame();
				Assert.Equal(1f, Field<Slider>(screen, "_progressBar").value);
				Assert.Equal(Elravan.Locale.Locale.TryGet("region_a"), Field<Text>(screen, "_loadingState").text);
			}
		}

		[Fact]
		public void AMessageBoxRunsTheActionOfTheClickedButtonAndCloses() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				var box = Show<MessageBoxScreen>(h);
				var clicked = new List<string>();
				// The cancel label is empty; OK must run only its own action, once, and close the
				// box.
				box.SetData("caption", "text", "ok", () => clicked.Add("ok"), "", () => clicked.Add("cancel"));
				box.OnClickOK();
				Assert.Equal(new[] { "ok" }, clicked);
				Assert.Null(h.Gui.TryGet<MessageBoxScreen>());
			}
		}

		[Fact]
		public void TheDebugGrantGivesTheDeficitOrThePack() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				int soft = h.Logic.Queries.GetResourceAmount("soft");
				var screen = Show<NotEnoughResourcesScreen>(h);
				// The screen is told 1200 soft is missing. The deficit buy adds exactly 1200, and
				// the pack then takes the total gain to 6200, which is 5000 more.
				screen.Init(PlayerResources.Create(new Dictionary<string, int> { { "soft", 1200 } }), "soft");
				screen.OnBuyDeficit();
				Assert.Equal(soft + 1200, h.Logic.Queries.GetResourceAmount("soft"));
				Assert.Null(h.Gui.TryGet<NotEnoughResourcesScreen>());
				screen = Show<NotEnoughResourcesScreen>(h);
				screen.Init(PlayerResources.Create(new Dictionary<string, int> { { "soft", 1200 } }), "soft");
				screen.OnBuyPack();
				Assert.Equal(soft + 6200, h.Logic.Queries.GetResourceAmount("soft"));
			}
		}
			/// <summary>
			/// One completed campaign mission, once achievements are processed, reaches level 1 of
			/// missions. Claiming it adds 100 soft and must hide the claim button.
			/// </summary>
			[Fact]
		public void AReachedAchievementLevelIsClaimedOnceFromTheAchievementsScreenWhichOpensItsGroupsModels() {
			var game = new UiGame();
			game.Logic.Commands.ForceBeginMission("Campaign", "region_a");
			game.Logic.Commands.ForceCompleteMission();
			game.Logic.Commands.NextMission(0);
			game.Logic.Commands.ProcessAchievements();
			int soft = game.Resource("soft");
			var screen = game.Show<AchievementsScreen>();
			var item = Object.FindObjectsOfType<AchievementItem>().Single(i => i.AchievementId == "missions" && i.Level == 1);
			Assert.True(Field<Button>(item, "_claimButton").gameObject.activeSelf);
			item.OnClaimClick();
			Assert.Equal(soft + 100, game.Resource("soft"));
			Assert.False(Field<Button>(item, "_claimButton").gameObject.activeSelf);
			// Models opens the screen's own models view, which needs its localised label and a
			// model viewer.
			screen.OnModelsClick();
			var models = Field<MonsterPreviewScreen>(screen, "_modelsView");
			Assert.Equal(Elravan.Locale.Locale.TryGet("achievements_button_models"), Field<Text>(models, "_buttonText").text);
			Assert.NotNull(Field<MonsterViewerAchievements>(models, "_modelViever"));
		}

		[Fact]
		public void ATutorialStepStartsOnItsTriggerAndCompletesOnTheNext() {
			var game = new UiGame();
			// The manager is built directly and its step changes are recorded. StartMission must
			// trigger the first base-control step; Kill must drop that step from the session's
			// tutorials and trigger the second.
			var tutorial = new TutorialManager();
			var changed = new List<string>();
			tutorial.OnStepStateChanged += (id, state) => changed.Add(id + ":" + state.hasTriggered);
			var triggers = ContainerHolder.Container.Resolve<TriggerManager>();
			triggers.Trigger("StartMission");
			Assert.Contains("tutorial_baseControl_01:True", changed);
			triggers.Trigger("Kill");
			Assert.False(game.Logic.Data.self.sessionTutorials.ContainsKey("tutorial_baseControl_01"));
			Assert.True(game.Logic.Data.self.sessionTutorials["tutorial_baseControl_02"].hasTriggered);
			tutorial.Dispose();
		}

		[Fact]
		public void AStoryShowsItsLinesOneBubbleAtATimeAndThenFinishes() {
			var game = new UiGame();
			var stories = ContainerHolder.Container.Resolve<StoriesManager>();
			// The story is chosen, and a tagged spawn point and a local resource storage are set
			// up, all before the controller is shown.
			stories.currentStory = game.Logic.Defs.stories["story_intro_S1"];
			bool finished = false;
			stories.OnStoryFinished = () => finished = true;
			new GameObject("SpawnPoint").tag = "SpawnPoint";
			new Elravan.Resources.ResourceStorage(new Elravan.Evtedor.Resources.Local.BundleProvider()).InitStorage();
			game.Show<StoryController>(DisplayMode.MenuLayer);
			// Two Next calls: the first must not finish the intro story, and the second must
			// finish it and remove the bubble.
			game.Gui.TryGet<SpeachBubble>().Next();
			Assert.False(finished);
			game.Gui.TryGet<SpeachBubble>().Next();
			Assert.True(finished);
			Assert.Null(game.Gui.TryGet<SpeachBubble>());
		}

		[Fact]
		public void BackFromTheStatusBarReturnsToThePreviousWindowAndAndroidBackClosesTheTopScreen() {
			var game = new UiGame();
			var panel = game.Gui.Show<GameInfoPanel>(DisplayMode.CameraLinked);
			panel.Init();
			game.Show<AchievementsScreen>(DisplayMode.Window);
			game.Show<ConsumablesMenuShopScreen>(DisplayMode.Window);
			Assert.True(game.Gui.CanGoBack());
			// The status bar's back closes only the top window. The GUI's Android back then closes
			// the next window and returns true.
			panel.OnBack();
			Assert.Null(game.Gui.TryGet<ConsumablesMenuShopScreen>());
			Assert.NotNull(game.Gui.TryGet<AchievementsScreen>());
			Assert.True(game.Gui.ProcessBackButton());
			Assert.Null(game.Gui.TryGet<AchievementsScreen>());
		}
	}
}
