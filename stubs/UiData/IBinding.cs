/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: a binding that a
 * variable context tells when the object under its path has been replaced.
 */
namespace UiData
{
	public interface IBinding
	{
		void OnContextChange();
	}
}
