/*
 * Fires as soon as the mediator reports a forced attack.
 */
namespace MH.AI.SM
{
	public class ForceAttackAnyState : AnyState
	{
		protected override bool CheckTransaction()
		{
			return Owner.Mediator.IsAttackForced;
		}
	}
}
