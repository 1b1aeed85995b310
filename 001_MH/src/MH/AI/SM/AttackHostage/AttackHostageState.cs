/*
 * Decides whom the leap is for. A monster whose target is the player ends with Failure and goes
 * through the usual attack request. One that hunts the hostage asks for the attack slot itself
 * (which starts the hostage's death cutscene) and, once allowed, ends with Success and leaps.
 */
namespace MH.AI.SM.AttackHostage
{
	using System.Collections;

	public class AttackHostageState : AIBaseState
	{
		public override IEnumerator Execute()
		{
			if (Owner.Mediator.Target == Owner.Mediator.Player)
			{
				Status = StateStatus.Failure;
				yield break;
			}
			Status = StateStatus.Success;
			Owner.Mediator.RequestAttack();
			while (!Owner.Mediator.IsAttackApproved || Owner.Mediator.IsMissionFinished) yield return null;
		}

		public override BaseState GetNextState()
		{
			return Status == StateStatus.Failure ? FailureState : SuceessState;
		}
	}
}
