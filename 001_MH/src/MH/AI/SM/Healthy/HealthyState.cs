/*
 * The health side of a living monster. It waits for hits: each one that leaves the monster alive
 * plays the hit reaction sub-state (chosen per monster), a hit that wounds it ends the state with
 * Failure (on to NearDeath), and the killing hit ends it with Success (on to Dead).
 */
namespace MH.AI.SM.Healthy
{
	using System.Collections;
	using UnityEngine;

	public class HealthyState : AIBaseState
	{
		[SerializeField] private AIBaseState _hitState;

		private bool _hit;
		private bool _deathHit;

		public override IEnumerator Execute()
		{
			_hit = false;
			_deathHit = false;
			Status = StateStatus.None;
			Owner.Mediator.OnHit += OnHit;
			Owner.Mediator.OnDeathHit += OnDeathHit;

			while (!_deathHit)
			{
				if (_hit)
				{
					_hit = false;
					if (LeaveOnWound && Owner.Mediator.IsWounded)
					{
						Status = StateStatus.Failure;
						break;
					}
					var hitState = GetState((AIBaseState)_hitState);
					if (hitState != null)
					{
						var hitExecution = hitState.Execute(Owner);
						while (!_deathHit && hitExecution.MoveNext())
						{
							yield return hitExecution.Current;
						}
					}
					continue;
				}
				yield return null;
			}
			if (_deathHit)
			{
				Status = StateStatus.Success;
			}
			Unsubscribe();
		}

		/// <summary>
		/// Whether a wounding hit moves the monster on to NearDeath.
		/// </summary>
		protected virtual bool LeaveOnWound
		{
			get { return true; }
		}

		public override BaseState GetNextState()
		{
			return Status == StateStatus.Failure ? FailureState : SuceessState;
		}

		public override void Stop()
		{
			Unsubscribe();
		}

		private void Unsubscribe()
		{
			if (Owner != null && Owner.Mediator != null)
			{
				Owner.Mediator.OnHit -= OnHit;
				Owner.Mediator.OnDeathHit -= OnDeathHit;
			}
		}

		private void OnHit()
		{
			_hit = true;
		}

		private void OnDeathHit()
		{
			_deathHit = true;
		}
	}
}
