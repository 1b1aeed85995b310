/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: what a binding
 * path can end on (a property, a variable context, a collection).
 */
namespace UiData
{
	public interface IBindingPathTarget
	{
	}
}
