/*
 * Camera rotation speed presets, plus custom, instant, follow and lerp modes.
 */
namespace QuickCutscene.Utils
{
	public enum CameraRotationSpeedOptions
	{
		SuperSlow,
		Slow,
		Medium,
		Fast,
		Faster,
		SuperFast,
		Custom,
		Instant,
		FollowTarget,
		Lerp
	}
}
