/*
 * Fires when the mediator asks to flee, but not during an attack.
 */
namespace MH.AI.SM
{
	public class FleeAnyState : AnyState
	{
		protected override bool CheckTransaction()
		{
			return Owner.Mediator.ShouldFlee && !Owner.Blackboard.MonsterAttack.Attacking;
		}
	}
}
