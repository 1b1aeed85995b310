/*
 * Analytics event: the player went from one location (scene) to another, with the frame rate seen
 * in the one left. InitFpsMeter makes the meter that runs across locations, once; Init reads and
 * restarts it.
 */
using Evtedor.Utils;
using JsonFx.Json;
using UnityEngine;

namespace Evtedor.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.LocationChange)]
	public class LocationChangeEvent : TrackEventRequest
	{
		private static FpsMeter _fpsMeter;

		[JsonName("prev_location")]
		public string PrevLocation { get; set; }

		[JsonName("location")]
		public string Location { get; set; }

		[JsonName("location_fps")]
		public float LocationFps { get; set; }

		public static void InitFpsMeter()
		{
			if (_fpsMeter != null)
			{
				return;
			}
			var go = new GameObject("LocationFpsMeter");
			GameObject.DontDestroyOnLoad(go);
			_fpsMeter = go.AddComponent<FpsMeter>();
		}

		public void Init(string prevLocation)
		{
			PrevLocation = prevLocation;
			Location = Application.loadedLevelName;
			if (_fpsMeter != null)
			{
				LocationFps = _fpsMeter.CurFps;
				_fpsMeter.Clear();
			}
		}
	}
}
