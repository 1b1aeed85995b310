/*
 * Gives states helpers to play legacy Animation clips and to find the nearest tagged waypoint.
 * PlayState steps the Animation playback enumerator once per frame and yields null each time.
 * InMecanimState is true only while the named clip is the current one and has not reached the exit
 * time; with 1, for example, it stays true until the clip has played once through. ClosestWaypoint
 * keeps the entry with the smaller squared distance, which ranks the same as true distance without
 * a square root; on a tie Aggregate keeps the later one, and an empty array makes Aggregate throw.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

namespace MH.AI.SM
{
	public abstract class AIMecanimState : AIBaseState
	{
		protected IEnumerator PlayState(string stateName, bool waitUntilFinish, float transitionTime = 0.25f, float exitNormalizedTime = 0.9f)
		{
			var legacy = Owner.Mediator.GetComponent<Animation>();
			var playback = legacy.PlayState(stateName, waitUntilFinish, transitionTime, exitNormalizedTime);
			while (playback.MoveNext()) yield return null;
		}

		protected bool InMecanimState(string stateName, float exitNormalizedTime)
		{
			var legacy = Owner.Mediator.GetComponent<Animation>();
			var state = legacy.CurrentState();
			return state != null && state.name == stateName && state.normalizedTime < exitNormalizedTime;
		}
	}

	public static class AIUtils
	{
		public static GameObject FindClosestWaypoint(Transform agent, string waypointType)
		{
			return ClosestWaypoint(agent,
				Object.FindObjectsOfType<Waypoint>().Select(w => w.transform).Where(w => w.tag == waypointType).ToArray(),
				waypointType);
		}

		public static GameObject ClosestWaypoint(Transform agent, Transform[] waypoints, string waypointTag)
		{
			return waypoints.Select(wp => new { Waypoint = wp, DistanceSqr = (wp.position - agent.position).sqrMagnitude })
							.Aggregate((p1, p2) => p1.DistanceSqr < p2.DistanceSqr ? p1 : p2).Waypoint.gameObject;
		}
	}
}
