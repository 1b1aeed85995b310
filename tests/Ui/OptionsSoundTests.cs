using MH;
using Tests.Boot;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;
using static Tests.Ui.MapShopFriendsTests;

namespace Tests.Ui {
	/// <summary>The options' sound and music toggles, and the texts of the player's language, from the real start's menu.</summary>
	[Collection("Framework")]
	public class OptionsSoundTests {
		/// <summary>Both toggles open on, as sound and music start unmuted: a first press turns its sound off, the next turns it on.</summary>
		[Fact]
		public void TheSoundAndMusicTogglesOpenOnAndTurnMasterAudiosSoundAndMusicOffAndOn() {
			using (var game = new StartedGame()) {
				game.Gui.TryGet<StartMenu>().OnOptionsButton();
				var options = game.Gui.TryGet<OptionsDialog>();
				var sound = Field<Toggle>(options, "_soundToggle");
				var music = Field<Toggle>(options, "_musicToggle");
				Assert.True(sound.isOn);
				Assert.True(music.isOn);
				sound.isOn = !sound.isOn;
				options.OnSoundChange();
				Assert.True(MasterAudio.MixerMuted);
				Assert.False(MasterAudio.PlaylistsMuted);
				music.isOn = !music.isOn;
				options.OnMusicChange();
				Assert.True(MasterAudio.PlaylistsMuted);
				sound.isOn = !sound.isOn;
				options.OnSoundChange();
				music.isOn = !music.isOn;
				options.OnMusicChange();
				Assert.False(MasterAudio.MixerMuted);
				Assert.False(MasterAudio.PlaylistsMuted);
			}
		}

		/// <summary>The achievements' models button reads its text in the language the player chose before.</summary>
		[Theory]
		[InlineData("en", "Models")]
		[InlineData("ru", "Модели")]
		public void TheAchievementsModelsButtonReadsItsTextInThePlayersLanguage(string locale, string text) {
			using (var game = new StartedGame(g => PlayerPrefs.SetString("locale", locale))) {
				game.Gui.TryGet<StartMenu>().OnAchievementsButton();
				Host.RunFrame();
				var screen = game.Gui.TryGet<AchievementsScreen>();
				screen.OnModelsClick();
				Assert.Equal(text, Field<Text>(Field<MonsterPreviewScreen>(screen, "_modelsView"), "_buttonText").text);
			}
		}
	}
}
