using System;
using System.Linq;
using System.Reflection;
using Elravan.Gui;
using Evtedor;
using Evtedor.SharedLogic;
using MH;
using MH.AI;
using MH.WeaponSystem;
using Tests.Boot;
using UnityEngine;
using UnityEngine.Headless;
using TimeProvider = Elravan.Common.TimeProvider;

namespace Tests.Gameplay {
	/// <summary>
	/// The started game in the menu with the location scenes registered (LocationScene), and what
	/// a player does in a mission: play it from the game state manager, close the intro, hit a
	/// monster's part, shoot, let time pass.
	/// </summary>
	public sealed class Hunt : IDisposable {
		public readonly StartedGame Game;

		/// <summary>The game started after the given step (see StartedGame), with the location scenes registered.</summary>
		public Hunt(Action<StartedGame> prepare = null) {
			Game = new StartedGame(prepare);
			LocationScene.Register();
		}

		public Evtedor.Gui.GuiManager Gui { get { return (Evtedor.Gui.GuiManager) Game.Gui; } }
		public ISharedLogic Logic { get { return Game.Resolve<ISharedLogic>(); } }
		public MissionLogic Mission { get { return UnityEngine.Object.FindObjectOfType<MissionLogic>(); } }
		public MissionModel Model { get { return UnityEngine.Object.FindObjectOfType<MissionModel>(); } }
		public MissionContext Context { get { return UnityEngine.Object.FindObjectOfType<MainContext>().MissionContext; } }
		public BTMediator[] Monsters { get { return UnityEngine.Object.FindObjectsOfType<BTMediator>(); } }

		/// <summary>The open screens, oldest first.</summary>
		public string[] Screens() {
			var stack = (System.Collections.IEnumerable) typeof(GuiManagerBase).GetField("_guiStack", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Gui);
			return stack.Cast<GuiStackItem>().Select(i => i.Controller.GetType().Name).ToArray();
		}

		/// <summary>
		/// Plays the region's campaign mission as the map's Play does, with a cheat making the
		/// given mission the current one. The intro story is skipped.
		/// </summary>
		public void Play(string missionId) {
			GameStateManager.LoadMission(Logic.Data.self.regions[Logic.Defs.missions[missionId].region].missions["Campaign"]);
			Logic.Commands.DebugSetMission(missionId);
			if (GameStateManager.GameState == GameState.Episode) {
				Game.RunUntil(() => Gui.TryGet<StoryController>() != null && Gui.TryGet<LoadLocationScreen>() == null);
				Host.RunFrame();
				Gui.TryGet<StoryController>().Skip();
			}
			WaitForIntro();
		}

		/// <summary>Runs until the location is loaded and its intro window is up.</summary>
		public void WaitForIntro() {
			if (!Game.RunUntil(() => Gui.TryGet<IntroWindow>() != null && Gui.TryGet<LoadLocationScreen>() == null)) {
				throw new InvalidOperationException("No intro: " + string.Join(",", Screens()));
			}
			Host.RunFrame();
		}

		/// <summary>The intro's button: the hunt begins.</summary>
		public void CloseIntro() {
			Gui.TryGet<IntroWindow>().CloseIntro();
			Host.RunFrames(10);
		}

		/// <summary>The server's clock moves on.</summary>
		public void PassTime(int seconds) {
			var clock = Game.Resolve<TimeProvider>();
			clock.Sync(clock.GetTime() + seconds * 1000L);
		}

		/// <summary>The monster's hit zone for the part (on its ragdoll, where shots land).</summary>
		public static HitDetector Part(BTMediator monster, BodyPartType part) {
			return monster.GetComponent<RagdollControl>().RagdollRoot.GetComponentsInChildren<HitDetector>().First(d => d.BodyPart == part);
		}

		/// <summary>A hit on the monster's part as a landing shot passes it on: the hit, then its impact.</summary>
		public void Hit(BTMediator monster, BodyPartType part, float amount, IAmmoItem projectile = null) {
			var detector = Part(monster, part);
			detector.Hit(amount, Game.Resolve<WeaponDispatcher>(), projectile);
			detector.ImpactHappened();
		}

		/// <summary>Brings the crossbow into the scope.</summary>
		public void Aim() {
			var dispatcher = Game.Resolve<WeaponDispatcher>();
			var weapon = dispatcher.ActiveWeapon.GetComponent<WeaponSystem.WeaponFSM>();
			Game.RunUntil(() => weapon.CurrentState == WeaponSystem.WeaponFSM.State.Blind);
			dispatcher.RequestToggleScope();
			Game.RunUntil(() => weapon.CurrentState == WeaponSystem.WeaponFSM.State.Scope);
		}

		/// <summary>The fire button, pressed and let go.</summary>
		public void Fire() {
			var dispatcher = Game.Resolve<WeaponDispatcher>();
			dispatcher.FireStart();
			Host.RunFrames(5);
			dispatcher.FireEnd();
		}

		public void Dispose() {
			Game.Dispose();
		}
	}
}
