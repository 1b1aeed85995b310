/*
 * Helpers that read and drive the legacy Animation component through its AnimationState list.
 * States with weight above zero count as active, the current state is the active one furthest
 * along in time, and during a crossfade the other one is next. PlayState builds on these as a
 * coroutine that crossfades into a state and waits until it reaches a chosen normalized time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MH
{
	public static class LegacyAnimationExtensions
	{
		static IEnumerable<AnimationState> States(this Animation a)
		{
			return a.Cast<AnimationState>();
		}

		public static IEnumerable<AnimationState> ActiveStates(this Animation a, Func<AnimationState, bool> f = null)
		{
			if(f == null) f = _ => true;
			// With no filter, every active state is accepted.
			return a.States().Where(s => s.weight > 0).Where(f);
		}

		public static AnimationState CurrentState(this Animation a, Func<AnimationState, bool> f = null)
		{
			return a.ActiveStates(f).OrderByDescending(s => s.time).FirstOrDefault();
		}

		public static AnimationState NextState(this Animation a, Func<AnimationState, bool> f = null)
		{
			var as1 = a.ActiveStates(f).OrderByDescending(s => s.time).ToArray();
			// With fewer than two active states there is no next state; otherwise it is the one
			// with the least elapsed time.
			return as1.Length < 2 ? null : as1.LastOrDefault();
		}

		public static bool IsInTransition(this Animation a)
		{
			// The incoming state's weight is the transition progress that TransitionNormalizedTime
			// returns.
			return a.ActiveStates().Count() > 1 && a.NextState().weight > 0;
		}

		public static float TransitionNormalizedTime(this Animation a)
		{
			return a.IsInTransition() ? a.NextState().weight : 0;
		}

		public static float Transition(this Animation a, string stateName, float transitionTimeNormalized)
		{
			var s = a[stateName];
			// The fade is given as a share of the clip; a 2 s clip at speed 1 with 0.25 fades over
			// 0.5 s.
			var realTransitionSeconds = transitionTimeNormalized*s.length/s.speed;
			a.CrossFade(stateName, realTransitionSeconds);
			return realTransitionSeconds;
		}

		public static void Init(this Animation a)
		{
			// Non-looping states become ClampForever, so they hold their last frame.
			foreach(var animationState in a.States().Where(animationState => animationState.wrapMode != WrapMode.Loop))
			{
				animationState.wrapMode = WrapMode.ClampForever;
			}
		}

		public static IEnumerator PlayState(this Animation legacy, string stateName, bool waitUntilFinish, float transitionTime = 0.25f, float exitNormalizedTime = 0.9f)
		{
			// A state that is already playing ends the coroutine at once, without waiting.
			if(legacy.IsPlaying(stateName)) yield break;

			var fadeLength = legacy.Transition(stateName, transitionTime);
			var timeStarted = Time.time;
			// One frame passes before polling so the crossfade has begun.
			yield return null;
			if(waitUntilFinish)
			{
				while(true)
				{
					var stateInfo = legacy.ActiveStates(a => a.name == stateName).FirstOrDefault();
					if(stateInfo != null)
					{
						// Waiting stops at exitNormalizedTime, or once the state is inactive after
						// the fade time; an active state below the exit time keeps the loop going.
						if(stateInfo.normalizedTime >= exitNormalizedTime)
							break;
					}
					else if(Time.time - timeStarted > fadeLength)
					{
						break;
					}
					yield return null;
				}
			}
			else
			{
				// Without waiting for the end, the coroutine lasts transitionTime seconds.
				yield return new WaitForSeconds(transitionTime);
			}
		}
	}
}
