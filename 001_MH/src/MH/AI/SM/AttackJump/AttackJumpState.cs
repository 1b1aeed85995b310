/*
 * Performs the jump attack. Both movement agents are removed first, then three clips play to their
 * end: the lead-in, the jump and, against the player only, the fatality. The clip names depend on
 * whether the target is the player. After each of the first two clips, a finished mission ends the
 * state at once, before StopMainBehavior runs. MonsterAttack is told when the attack starts, when
 * slow motion stops and how the attack ended.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM.AttackJump
{
	public class AttackJumpState : AIMecanimState
	{
		[SerializeField] private string _preState = "pre";
		[SerializeField] private string _attackPreState = "attack_pre";

		[SerializeField] private string _jumpState = "jump";
		[SerializeField] private string _attackJumpState = "attack_jump";
		[SerializeField] private string _fatalityState = "fatality";

		public override IEnumerator Execute()
		{
			Owner.Mediator.DestroyNavMeshAgent();
			Owner.Mediator.DestroySplineAgent();

			var preState = Owner.Mediator.Target == Owner.Mediator.Player ? _preState : _attackPreState;
			// A transition time of 1 cross-fades into the lead-in, and an exit time of 1 waits for
			// the whole clip.
			var preExecution = PlayState(preState, true, 1f, 1f);
			while (preExecution.MoveNext())
			{
				yield return preExecution.Current;
			}

			if (!Owner.Mediator.IsMissionAlive) yield break;

			Owner.Blackboard.MonsterAttack.AttackStarted();
			var jumpState = Owner.Mediator.Target == Owner.Mediator.Player ? _jumpState : _attackJumpState;
			var jumpExecution = PlayState(jumpState, true, 0f, 1f);
			while (jumpExecution.MoveNext())
			{
				yield return jumpExecution.Current;
			}

			if (!Owner.Mediator.IsMissionAlive) yield break;

			Owner.Blackboard.MonsterAttack.SlowmoStop();
			if (Owner.Mediator.Target == Owner.Mediator.Player && Owner.Mediator.IsMissionAlive)
			{
				var legacy = Owner.Mediator.GetComponent<Animation>();
				var lastCullingType = legacy.cullingType;
				// The fatality clip is set to always animate so culling cannot stall it. The
				// previous culling type is put back once the clip has finished.
				legacy.cullingType = AnimationCullingType.AlwaysAnimate;

				var fatalityExecution = PlayState(_fatalityState, true, 0f, 1f);
				while (fatalityExecution.MoveNext())
				{
					yield return fatalityExecution.Current;
				}
				legacy.cullingType = lastCullingType;
				Owner.Blackboard.MonsterAttack.AttackHappened();
			}
			else
			{
				Owner.Blackboard.MonsterAttack.HostageDead();
			}
			Owner.Mediator.StopMainBehavior();
		}
	}
}
