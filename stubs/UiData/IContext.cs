/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: what a binding
 * asks a context for, by dotted path.
 */
namespace UiData
{
	using System;

	public interface IContext
	{
		Delegate FindCommand(string path, IBinding binding);

		Property<T> FindProperty<T>(string path, IBinding binding);

		Property<int> FindEnumProperty(string path, IBinding binding);

		Collection FindCollection(string path, IBinding binding);
	}
}
