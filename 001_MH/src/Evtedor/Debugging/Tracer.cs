/*
 * Debug helpers around Unity's console and scene view: chunked logging for long text, comma-joined
 * logging of mixed values, and a cross marker drawn at a world point.
 */
using UnityEngine;
using System;

namespace Evtedor.Debugging
{
	public static class Tracer
	{
		/// <summary>
		/// Fast & safe version of Debug.Log. Unity Log() can drop larger messages randomly
		/// as well as ignore some characters past null one.
		/// </summary>
		public static void SafeLog(string message)
		{
			const int maxMessageSize = 8192;
			int index = 0;
			// For example, a 20000-character message is logged as pieces of 8192, 8192 and 3616
			// characters, and an empty message logs nothing.
			while (index < message.Length)
			{
				var thisMsgSize = Math.Min(message.Length - index, maxMessageSize);
				Debug.Log(message.Substring(index, thisMsgSize));
				index += thisMsgSize;
			}
		}
		
		public static void Trace(params object[] _params)
		{
			string[] tokens = new string[_params.Length];

			for (int i = 0; i < _params.Length; i++)
			{
				// Null arguments print as "null", so ToString is never called on a null value.
				tokens[i] = _params[i] != null ? _params[i].ToString() : "null";
			}

			Debug.Log(string.Join(", ", tokens));
		}

		public static void DrawPoint(Vector3 point, Color color, float duration)
		{
			// Draws two crossing diagonals in the XZ plane and one vertical line, each centred on
			// the point and reaching half a unit to each side.
			Debug.DrawLine(point + new Vector3(0.5f, 0f, 0.5f), point + new Vector3(-0.5f, 0f, -0.5f), color, duration);
			Debug.DrawLine(point + new Vector3(0.5f, 0f, -0.5f), point + new Vector3(-0.5f, 0f, 0.5f), color, duration);
			Debug.DrawLine(point + new Vector3(0, 0.5f, 0), point + new Vector3(0, -0.5f, 0), color, duration);
		}
	}
}
