/*
 * Counts the frames drawn since the last Clear: CurFps is their number over the time they took.
 * Each analytics event clears it, so an event carries the rate since the one before.
 */
using UnityEngine;

namespace Evtedor.Utils
{
	public class FpsMeter : MonoBehaviour
	{
		private int _frames;
		private float _time;

		public float CurFps
		{
			get { return _time > 0 ? _frames / _time : 0; }
		}

		public void Clear()
		{
			_frames = 0;
			_time = 0;
		}

		void Update()
		{
			_frames++;
			_time += Time.unscaledDeltaTime;
		}
	}
}
