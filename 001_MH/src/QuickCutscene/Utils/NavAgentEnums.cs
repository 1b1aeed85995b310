/*
 * Nav agent commands; PathType starts at 1, so the default zero matches no member.
 */
namespace QuickCutscene.Utils
{
    public enum NavAgentActions
	{
		SetDestination,
		Stop,
		Warp
	}
	
	public enum PathType
	{
		None = 1,
		PathOnly,
		PathAndFrustum
	}
}
