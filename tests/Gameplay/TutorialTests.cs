using System.IO;
using System.Linq;
using MH;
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
			using (var h = new Hunt(g => {
				var config = Path.Combine(Application.persistentDataPath, "config.json");
				File.WriteAllText(config, "{\"enableTutorial\":true," + File.ReadAllText(config).Substring(1));
			})) {
				h.Play("S1_tutor2");
				h.CloseIntro();

				var hint = GameObject.Find("Canvas/TutorialUI/hint_hunt");
				Assert.Equal("Aim and shoot the monsters", hint.GetComponentInChildren<Text>().text);
				Assert.Equal(GameObject.Find("HudPanel").transform.position + new Vector3(0, 40, 0), hint.transform.position);

				h.Hit(h.Monsters.First(), BodyPartType.Head, 100);
				Host.RunFrames(2);
				Assert.Null(GameObject.Find("Canvas/TutorialUI/hint_hunt"));
				Assert.Equal("Hunt down every monster to win", GameObject.Find("Canvas/TutorialUI/hint_kills").GetComponentInChildren<Text>().text);
			}
		}
	}
}
