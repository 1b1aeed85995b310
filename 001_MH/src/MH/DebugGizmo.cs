/*
 * Draws a solid box or sphere gizmo at the object's position in the editor, in the chosen color.
 */
using System;
using UnityEngine;

namespace MH
{
	public class DebugGizmo : MonoBehaviour 
	{
		enum View
		{
			Box,
			Sphere
		}

		[SerializeField]
		View _view;

		[SerializeField]
		Vector3 _size = new Vector3(1f, 1f, 1f);

		[SerializeField]
		Color _color = Color.green;

		void OnDrawGizmos()
		{
			Gizmos.color = _color;
			switch(_view)
			{
				case View.Box:
					Gizmos.DrawCube(transform.position, _size);
					break;

				case View.Sphere:
					// A sphere uses only _size.x, as its radius.
					Gizmos.DrawSphere(transform.position, _size.x);
					break;

				default: throw new ArgumentOutOfRangeException();
			}
		}
	}
}
