/*
 * Requests an attack, then waits frame by frame until it is approved and the mission is not
 * finished.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM.AttackJumpRequest
{
	public class AttackJumpRequestState : AIBaseState
	{
		public override IEnumerator Execute()
		{
			Owner.Mediator.RequestAttack();
			while (!Owner.Mediator.IsAttackApproved || Owner.Mediator.IsMissionFinished) yield return null;
		}
	}
}
