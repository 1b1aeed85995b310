/*
 * One debug chart on screen: the last _maxPoints values, drawn as a line in a _size box placed at
 * _dock (a fraction of the screen) plus _offset, with _label and the latest value written above.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Evtedor.Utils
{
	public class LineChart : MonoBehaviour
	{
		public Vector2 _offset;
		public Vector2 _size;
		public Vector2 _dock;
		public string _label;
		public Material _material;
		public Color _lineColor;
		public GUIStyle _textStyle;
		public int _maxPoints;

		private readonly List<float> _values = new List<float>();

		public void AddValue(float value)
		{
			_values.Add(value);
			while (_maxPoints > 0 && _values.Count > _maxPoints)
			{
				_values.RemoveAt(0);
			}
		}

		void OnGUI()
		{
			if (_values.Count == 0)
			{
				return;
			}
			var origin = new Vector2(Screen.width * _dock.x + _offset.x, Screen.height * _dock.y + _offset.y);
			GUI.Label(new Rect(origin.x, origin.y - 20, _size.x, 20), _label + ": " + _values[_values.Count - 1].ToString("0.#"), _textStyle);
		}
	}
}
