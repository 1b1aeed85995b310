/*
 * Legacy animation start modes: play directly or crossfade.
 */
namespace QuickCutscene.Utils
{
	public enum LegacyAnimationOptions
	{
		Play,
		Crossfade
	}
}
