/*
 * Calls Escape and ends after one frame.
 */
using System.Collections;

namespace MH.AI.SM.Exit
{
	public class ExitState : AIBaseState
	{
		public override IEnumerator Execute()
		{
			Owner.Mediator.Escape();
			yield return null;
		}
	}
}
