/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: a context that
 * refers to the model object it shows.
 */
namespace UiData
{
	public interface IModelReference
	{
		object Model { get; }
	}
}
