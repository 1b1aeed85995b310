/*
 * Relays weapon animation events to C# events; every event starts with an empty handler, so
 * raising one needs no null check.
 */
using System;
using UnityEngine;

namespace MH
{

	public class WeaponAnimEventDispatcher : MonoBehaviour
	{
		private float lastCallTime;
		
		public event Action OnSlowMoOn = () => { };
		public event Action OnClipAnimate = () => { };
		public event Action OnClipReset = () => { };
		public event Action<string> OnStartEffect = s => { };
		public event Action<string> OnStopEffect = s => { };
		public event Action OnReloadSound = () => { };

		void AnimateClip()
		{
			OnClipAnimate();
		}

		void ResetClip()
		{
			OnClipReset();
		}

		void SlowMoOn()
		{
			OnSlowMoOn();
		}

		/// <summary>
		/// A second call at the same Time.time is ignored, even with another id, so one frame
		/// starts at most one effect.
		/// </summary>
		public void StartEffect(string id)
		{
			if(Time.time == lastCallTime) return;
			OnStartEffect(id);
			lastCallTime = Time.time;
		}

		public void StopEffect(string id)
		{
			OnStopEffect(id);
		}

		public void PlayReloadSound()
		{
			OnReloadSound();
		}
	}
}
