/*
 * Camera movement speed presets, plus custom, curve, instant and lerp modes.
 */
namespace QuickCutscene.Utils
{
	public enum CameraSpeedOptions
	{
		Slow,
		Medium,
		Fast,
		Faster,
		Custom,
		Curve,
        MobileCurve,
		Instant, 
		Lerp
	}
}
