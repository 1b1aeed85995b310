/*
 * Stands in for the community uGUI ComboBox that Talmevia.uGUI carries (its ComboBoxItem is in
 * 001_MH/src/Talmevia). It keeps the items and the selection; choosing an enabled item selects it,
 * runs the item's OnSelect and tells OnSelectionChanged. The selected caption is shown on the
 * caption Text when one is set or found below the box; no drop-down list is drawn.
 */
namespace Talmevia.uGUI
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	public class ComboBox : MonoBehaviour
	{
		[SerializeField]
		private Text _captionText;

		private readonly List<ComboBoxItem> _items = new List<ComboBoxItem>();
		private int _selectedIndex = -1;

		public Action<int> OnSelectionChanged;

		public ComboBoxItem[] Items
		{
			get { return _items.ToArray(); }
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set
			{
				if (value < 0 || value >= _items.Count)
				{
					return;
				}
				_selectedIndex = value;
				Redraw();
				if (OnSelectionChanged != null)
				{
					OnSelectionChanged(value);
				}
			}
		}

		public void Init()
		{
			if (_captionText == null)
			{
				_captionText = GetComponentInChildren<Text>(true);
			}
			Redraw();
		}

		public void ClearItems()
		{
			foreach (var item in _items)
			{
				item.OnUpdate = null;
			}
			_items.Clear();
			_selectedIndex = -1;
			Redraw();
		}

		public void AddItems(params ComboBoxItem[] items)
		{
			foreach (var item in items)
			{
				item.OnUpdate = Redraw;
				_items.Add(item);
			}
			Redraw();
		}

		public void SelectItem(int index)
		{
			SelectedIndex = index;
		}

		/// <summary>
		/// What a tap on an entry of the drop-down does; a disabled entry is not chosen.
		/// </summary>
		public void OnItemClicked(int index)
		{
			if (index < 0 || index >= _items.Count || _items[index].IsDisabled)
			{
				return;
			}
			SelectedIndex = index;
			if (_items[index].OnSelect != null)
			{
				_items[index].OnSelect();
			}
		}

		private void Redraw()
		{
			if (_captionText != null)
			{
				_captionText.text = _selectedIndex >= 0 ? _items[_selectedIndex].Caption : string.Empty;
			}
		}
	}
}
