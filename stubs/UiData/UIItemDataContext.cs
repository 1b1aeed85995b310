/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: the context of one
 * list item made from a template, with the item's index.
 */
namespace UiData
{
	public class UIItemDataContext : UIDataContext
	{
		public int Index { get; private set; }

		public void SetContext(Context context)
		{
			_context = context;
		}

		public void SetIndex(int index)
		{
			Index = index;
		}
	}
}
