/*
 * The health side of a wounded monster: like Healthy it plays a reaction to each hit, and the
 * killing hit moves it on to Dead; being wounded already, it has nowhere else to go.
 */
namespace MH.AI.SM.NearDeath
{
	using MH.AI.SM.Healthy;

	public class NearDeathState : HealthyState
	{
		protected override bool LeaveOnWound
		{
			get { return false; }
		}
	}
}
