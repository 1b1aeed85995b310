/*
 * One resource of a dialog: its icon and its amount, placed by the dialog's layout.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evtedor.Gui.Controllers.Elements
{
	public class ProgressValue : MonoBehaviour
	{
		[SerializeField] private Text _value;
		[SerializeField] private Image _icon;

		public void SetValue(int value)
		{
			if (_value != null)
			{
				_value.text = value.ToString();
			}
		}

		public void SetPos(Vector2 pos)
		{
			var rect = transform as RectTransform;
			if (rect != null)
			{
				rect.anchoredPosition = pos;
			}
		}

		public Vector2 GetSize()
		{
			var rect = transform as RectTransform;
			return rect != null ? rect.sizeDelta : Vector2.zero;
		}

		public void SetIcon(Sprite sprite)
		{
			if (_icon != null)
			{
				_icon.sprite = sprite;
			}
		}
	}
}
