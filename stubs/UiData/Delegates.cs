/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: the change
 * notifications of properties and variable contexts.
 */
namespace UiData
{
	public delegate void NotifyPropertyChanged();

	public delegate void VariableContextChangeDelegate();
}
