using Elravan.Gui;
using Evtedor.Gui;
using Evtedor.SharedLogic;
using Tests.Boot;
using UnityEngine.Headless;
using TimeProvider = Elravan.Common.TimeProvider;

namespace Tests.Ui {
	/// <summary>
	/// The menus as the start leaves them (StartedGame): the shared logic with the new player's
	/// state from the server stand-in, the GUI manager and the container the boot filled. The game
	/// of the previous test is stopped when the next one starts.
	/// </summary>
	public class UiGame {
		static StartedGame s_last;

		public readonly ISharedLogic Logic;
		public readonly GuiManager Gui;
		public readonly TimeProvider Time;

		public UiGame() {
			if (s_last != null) {
				s_last.Dispose();
			}
			s_last = new StartedGame();
			Logic = s_last.Resolve<ISharedLogic>();
			Gui = (GuiManager) GuiManagerBase.Current;
			Time = s_last.Resolve<TimeProvider>();
		}

		public int Resource(string id) {
			int amount;
			Logic.Data.self.player.resources.TryGetValue(id, out amount);
			return amount;
		}

		/// <summary>Opens a screen as the game does and runs a frame, so that its Start has run.</summary>
		public T Show<T>(DisplayMode mode = DisplayMode.Dialog) where T : GuiControllerBase {
			var screen = Gui.Show<T>(mode);
			Host.RunFrame();
			return screen;
		}
	}
}
