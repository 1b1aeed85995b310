/*
 * The full-screen loading view shown while the game waits on something it can't go on without,
 * such as an account switch.
 */
using MH;

namespace Evtedor.Gui.Controllers
{
	public class ScreenLoading : GuiController
	{
	}
}
