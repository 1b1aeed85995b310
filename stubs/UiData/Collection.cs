/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: a list of items
 * that a path can step into by index ("Items.0.Name").
 */
namespace UiData
{
	using System.Collections.Generic;

	public class Collection : IBindingPathTarget
	{
		private readonly List<object> _items = new List<object>();

		public event NotifyPropertyChanged OnItemsChanged;

		public int ItemsCount
		{
			get { return _items.Count; }
		}

		public object GetBaseItem(int index)
		{
			return index >= 0 && index < _items.Count ? _items[index] : null;
		}

		public void Add(object item)
		{
			_items.Add(item);
			Changed();
		}

		public void Remove(object item)
		{
			if (_items.Remove(item))
			{
				Changed();
			}
		}

		public void Clear()
		{
			_items.Clear();
			Changed();
		}

		private void Changed()
		{
			if (OnItemsChanged != null)
			{
				OnItemsChanged();
			}
		}
	}
}
