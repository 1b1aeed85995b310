using MH;
using Tests.Boot;
using UnityEngine.UI;
using Xunit;
using static Tests.Ui.MapShopFriendsTests;

namespace Tests.Ui {
	/// <summary>The options' sound and music toggles, from the real start's menu.</summary>
	[Collection("Framework")]
	public class OptionsSoundTests {
		[Fact]
		public void TheSoundAndMusicTogglesTurnMasterAudiosSoundAndMusicOffAndOn() {
			using (var game = new StartedGame()) {
				game.Gui.TryGet<StartMenu>().OnOptionsButton();
				var options = game.Gui.TryGet<OptionsDialog>();
				var sound = Field<Toggle>(options, "_soundToggle");
				var music = Field<Toggle>(options, "_musicToggle");
				sound.isOn = false;
				options.OnSoundChange();
				Assert.True(MasterAudio.MixerMuted);
				Assert.False(MasterAudio.PlaylistsMuted);
				music.isOn = false;
				options.OnMusicChange();
				Assert.True(MasterAudio.PlaylistsMuted);
				sound.isOn = true;
				options.OnSoundChange();
				music.isOn = true;
				options.OnMusicChange();
				Assert.False(MasterAudio.MixerMuted);
				Assert.False(MasterAudio.PlaylistsMuted);
			}
		}
	}
}
