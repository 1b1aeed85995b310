/*
 * Plays the death and then hands the body to the ragdoll. Main behaviour stops and velocities are
 * recorded before the NavMeshAgent is removed. The death clip is chosen by the main FSM state the
 * monster died in: Patrol or DecideInAlarm give the idle death, AttackJump gives the attack death,
 * and any other state gives the wounded or run death. Each clip uses the default 0.25 transition
 * and waits until normalized time 1. After that the spline agent is removed and the ragdoll is
 * turned on.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM.Dead
{
	public class DeadState : AIMecanimState
	{
		[SerializeField] private string _deathIdleState = "death_idle";
		[SerializeField] private string _deathAttackState = "death_attack";
		[SerializeField] private string _deathWoundedState = "death_wounded";
		[SerializeField] private string _deathRunState = "death_run";
		
		public override IEnumerator Execute()
		{
			Owner.Mediator.StopMainBehavior();
			var ragdollControl = Owner.Mediator.GetComponent<RagdollControl>();
			ragdollControl.RecordVelocities();

			Owner.Mediator.DestroyNavMeshAgent();
			switch (Owner.Mediator.MainState)
			{
				case BTMediator.MainFsmState.Patrol:
				case BTMediator.MainFsmState.DecideInAlarm:
					var deathIdleExecution = PlayState(_deathIdleState, true, exitNormalizedTime: 1f);
					while (deathIdleExecution.MoveNext()) yield return deathIdleExecution.Current;
					break;
				case BTMediator.MainFsmState.AttackJump:
					var deathAttackExecution = PlayState(_deathAttackState, true, exitNormalizedTime: 1f);
					while (deathAttackExecution.MoveNext()) yield return deathAttackExecution.Current;
					break;
				default:
					if (Owner.Mediator.IsWounded)
					{
						var deathWoundedExecution = PlayState(_deathWoundedState, true, exitNormalizedTime: 1f);
						while (deathWoundedExecution.MoveNext()) yield return deathWoundedExecution.Current;
					}
					else
					{
						var deathRunExecution = PlayState(_deathRunState, true, exitNormalizedTime: 1f);
						while (deathRunExecution.MoveNext()) yield return deathRunExecution.Current;
					}
					break;
			}
			Owner.Mediator.DestroySplineAgent();
			ragdollControl.TurnOnRagdoll();
		}
	}
}
