/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: which way a
 * binding carries values.
 */
namespace UiData
{
	public enum UIBindingDirection
	{
		Bidirectional,
		ViewToModelOnly,
		ModelToViewOnly
	}
}
