using System.IO;
using System.Linq;
using Evtedor;
using Evtedor.Gui;
using MH;
using MH.AI;
using MH.WeaponSystem;
using Tests.Boot;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Tests.Gameplay {
	/// <summary>The tutorial, switched on in the local config layer, in a mission played from the menu.</summary>
	[Collection("Framework")]
	public class TutorialTests {
		/// <summary>
		/// The first mission's first step shows its hint's text by its target (the HUD's panel) on the
		/// tutorial's overlay on the canvas; the first kill completes it, which hides the hint.
		/// </summary>
		[Fact]
		public void AMissionsFirstStepShowsItsHintUntilTheStepIsDone() {
			using (var game = new StartedGame(g => {
				var config = Path.Combine(Application.persistentDataPath, "config.json");
				File.WriteAllText(config, "{\"enableTutorial\":true," + File.ReadAllText(config).Substring(1));
			})) {
				LocationScene.Register();
				var gui = (GuiManager) game.Gui;
				GameStateManager.LoadMission("S1_tutor2");
				game.RunUntil(() => gui.TryGet<StoryController>() != null && gui.TryGet<LoadLocationScreen>() == null);
				Host.RunFrame();
				gui.TryGet<StoryController>().Skip();
				Assert.True(game.RunUntil(() => gui.TryGet<IntroWindow>() != null && gui.TryGet<LoadLocationScreen>() == null));
				Host.RunFrame();
				gui.TryGet<IntroWindow>().CloseIntro();
				Host.RunFrames(2);

				var hint = GameObject.Find("Canvas/TutorialUI/hint_hunt");
				Assert.Equal("Aim and shoot the monsters", hint.GetComponentInChildren<Text>().text);
				Assert.Equal(GameObject.Find("HudPanel").transform.position + new Vector3(0, 40, 0), hint.transform.position);

				var head = Hunt.Part(Object.FindObjectsOfType<BTMediator>().First(), BodyPartType.Head);
				head.Hit(100, game.Resolve<WeaponDispatcher>(), null);
				head.ImpactHappened();
				Host.RunFrames(2);
				Assert.Null(GameObject.Find("Canvas/TutorialUI/hint_hunt"));
				Assert.Equal("Hunt down every monster to win", GameObject.Find("Canvas/TutorialUI/hint_kills").GetComponentInChildren<Text>().text);
			}
		}
	}
}
