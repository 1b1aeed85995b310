/*
 * Type built from the shared logic and the GUI manager; its constructor keeps neither.
 */
using Evtedor.Gui;
using Evtedor.SharedLogic;

namespace Evtedor
{
	public class DataCenter
	{
		public DataCenter(ISharedLogic sharedLogic, GuiManager guiManager)
		{
		}
	}
}
