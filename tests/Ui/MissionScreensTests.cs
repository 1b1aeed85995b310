using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using Evtedor.Initialization;
using Evtedor.Models;
using MH;
using MH.PeriodCounters;
using MH.Trigger;
using MH.Tutorial;
using Tests.Gameplay;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Tests.Ui {
	/// <summary>The screens of a mission, of the story and of the achievements, opened as the game opens them.</summary>
	[Collection("Framework")]
	public class MissionScreensTests {
		/// <summary>A loading queue part-way through a bundle.</summary>
		class Queue : ILoadingQueue {
			public float Progress { get; set; }
			public string CurrentBundle { get; set; }
		}

		/// <summary>A mission begun on the engine stand-in, with its screens' canvases, GUI manager and services registered.</summary>
		class InMission {
			public readonly Mission M;
			public readonly GuiManager Gui;
			public readonly GameInput Input = new GameInput();
			public MissionLogic Logic;

			public InMission(string missionId) {
				M = new Mission(missionId);
				var canvas = new GameObject("Canvas");
				canvas.AddComponent<RectTransform>();
				canvas.AddComponent<Canvas>();
				canvas.AddComponent<CanvasScaler>();
				var modal = new GameObject("ModalCanvas");
				modal.AddComponent<RectTransform>();
				modal.AddComponent<Canvas>();
				modal.AddComponent<CanvasScaler>();
				modal.AddComponent<ModalCanvas>();
				new GameObject("Modal").AddComponent<RectTransform>().SetParent(modal.transform, false);
				Gui = new GuiManager(canvas.transform);
				Gui.Init(new GameGuiFactory(new BasicResourceSystem(), new GuiMap()));
				var c = ContainerHolder.Container;
				c.RegisterInstance(Gui);
				c.RegisterInstance(Input);
				c.RegisterSingleton<PeriodCountersManager>();
				c.RegisterInstance(new GameObject("SponsorPayManager").AddComponent<MH.SponsorPay.SponsorPayManager>());
				Logic = M.StartLogic();
			}

			public T Show<T>(DisplayMode mode = DisplayMode.Dialog) where T : GuiControllerBase {
				var screen = Gui.Show<T>(mode);
				Host.RunFrame();
				return screen;
			}

			public int Consumable(string id) {
				evtedor.slapi.stateTypes.ConsumableState state;
				return M.Logic.Data.self.player.consumables.TryGetValue(id, out state) ? state.amount : 0;
			}
		}

		static T Field<T>(object owner, string name) {
			var type = owner.GetType();
			while (type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) == null) {
				type = type.BaseType;
			}
			return (T) type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
		}

		[Fact]
		public void AFailedHuntRestartsWithAnOwnedSaveAndTheClosedScreenDeclaresDefeat() {
			var game = new InMission("S1_tutor2");
			game.M.Logic.Commands.AddDebugResources("hard", 10);
			game.M.Logic.Commands.BuyConsumable("save_progress", "hard");
			var screen = game.Show<ConsumableRestartHuntScreen>();
			screen.OnUse();
			Assert.Equal(MissionState.Continue, game.Logic.State);
			Assert.Equal(0, game.Consumable("save_progress"));

			bool cancelled = false;
			screen.OnCancel += () => cancelled = true;
			screen.OnClickClose();
			Assert.True(cancelled);
			Assert.Equal(MissionState.Defeat, game.Logic.State);
			Assert.Null(game.Gui.TryGet<ConsumableRestartHuntScreen>());
		}

		[Fact]
		public void WithNoAdTheRestartByAdButtonIsOffAndAClickRestartsNothing() {
			var game = new InMission("S1_tutor2");
			var screen = game.Show<ConsumableRestartHuntScreen>();
			Assert.False(Field<Button>(screen, "_showAdbtn").interactable);
			var state = game.Logic.State;
			screen.RestartByAd();
			Assert.Equal(state, game.Logic.State);
			Assert.NotNull(game.Gui.TryGet<ConsumableRestartHuntScreen>());
		}

		[Fact]
		public void TheResultsOfALostHuntShowTheFailRewardAndTheLoseButtons() {
			var game = new InMission("S1_m3");
			game.Logic.SetMissionDefeat();
			var results = game.Show<MissionResultsScreen>(DisplayMode.Immediately);
			Assert.False(Field<GameObject>(results, "_winButtonsGO").activeSelf);
			Assert.True(Field<GameObject>(results, "_loseButtonsGO").activeSelf);
			Assert.Equal(1, Field<Transform>(results, "_missionRewardCollection").childCount);
			Assert.Equal(game.Logic.CurrentMissionDef.energyCost.ToString(), Field<Text>(results, "_energyCost").text);
		}

		[Fact]
		public void ThePauseScreenResumesTheGameAndAsksBeforeLeaving() {
			var game = new InMission("S1_m3");
			game.M.Pause.SetPause(true);
			var pause = game.Show<PauseScreen>();
			pause.Init("S1_m3_description", "0/3", "02:00", null);
			Assert.True(Field<Text>(pause, "_timerText").gameObject.activeSelf);
			pause.ExitMission();
			Assert.NotNull(game.Gui.TryGet<SimpleDialog>());
			pause.OnAndroidBackButton();
			Assert.False(game.M.Pause.IsPaused);
		}

		[Fact]
		public void TheHudCountsKillsShowsTheTimeLeftAndPausesTheGame() {
			var game = new InMission("S1_m3");
			var hud = game.Show<IngameHUD>(DisplayMode.MenuLayer);
			game.M.Logic.Commands.FinishIntro();
			game.Logic.StartTimer();
			game.M.Clock.Now += 10000;
			Host.RunFrame();
			Assert.Equal("0/3", Field<Text>(hud, "_levelCount").text);
			Assert.Equal("01:50", Field<Text>(hud, "_levelTime").text);
			hud.OnPauseClicked();
			Assert.True(game.M.Pause.IsPaused);
		}

		[Fact]
		public void ALoadingScreenNamesTheBundleBeingLoadedAndFillsItsBarAtTheEnd() {
			var game = new InMission("S1_m3");
			var screen = game.Show<LoadLocationScreen>(DisplayMode.MenuLayer);
			var queue = new Queue { Progress = 1f, CurrentBundle = "region_a" };
			screen.SetProgressProvider(queue);
			Host.RunFrame();
			Assert.Equal(1f, Field<Slider>(screen, "_progressBar").value);
			Assert.Equal(Elravan.Locale.Locale.TryGet("region_a"), Field<Text>(screen, "_loadingState").text);
		}

		[Fact]
		public void AMessageBoxRunsTheActionOfTheClickedButtonAndCloses() {
			var game = new InMission("S1_m3");
			var box = game.Show<MessageBoxScreen>();
			var clicked = new List<string>();
			box.SetData("caption", "text", "ok", () => clicked.Add("ok"), "", () => clicked.Add("cancel"));
			box.OnClickOK();
			Assert.Equal(new[] { "ok" }, clicked);
			Assert.Null(game.Gui.TryGet<MessageBoxScreen>());
		}

		[Fact]
		public void TheDebugGrantGivesTheDeficitOrThePack() {
			var game = new InMission("S1_m3");
			int soft = game.M.Logic.Queries.GetResourceAmount("soft");
			var screen = game.Show<NotEnoughResourcesScreen>();
			screen.Init(PlayerResources.Create(new Dictionary<string, int> { { "soft", 1200 } }), "soft");
			screen.OnBuyDeficit();
			Assert.Equal(soft + 1200, game.M.Logic.Queries.GetResourceAmount("soft"));
			Assert.Null(game.Gui.TryGet<NotEnoughResourcesScreen>());
			screen = game.Show<NotEnoughResourcesScreen>();
			screen.Init(PlayerResources.Create(new Dictionary<string, int> { { "soft", 1200 } }), "soft");
			screen.OnBuyPack();
			Assert.Equal(soft + 6200, game.M.Logic.Queries.GetResourceAmount("soft"));
		}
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
			screen.OnModelsClick();
			var models = Field<MonsterPreviewScreen>(screen, "_modelsView");
			Assert.Equal(Elravan.Locale.Locale.TryGet("achievements_button_models"), Field<Text>(models, "_buttonText").text);
			Assert.NotNull(Field<MonsterViewerAchievements>(models, "_modelViever"));
		}

		[Fact]
		public void ATutorialStepStartsOnItsTriggerAndCompletesOnTheNext() {
			var game = new UiGame();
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
			stories.currentStory = game.Logic.Defs.stories["story_intro_S1"];
			bool finished = false;
			stories.OnStoryFinished = () => finished = true;
			new GameObject("SpawnPoint").tag = "SpawnPoint";
			new Elravan.Resources.ResourceStorage(new Elravan.Evtedor.Resources.Local.BundleProvider()).InitStorage();
			game.Show<StoryController>(DisplayMode.MenuLayer);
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
			panel.OnBack();
			Assert.Null(game.Gui.TryGet<ConsumablesMenuShopScreen>());
			Assert.NotNull(game.Gui.TryGet<AchievementsScreen>());
			Assert.True(game.Gui.ProcessBackButton());
			Assert.Null(game.Gui.TryGet<AchievementsScreen>());
		}
	}
}
