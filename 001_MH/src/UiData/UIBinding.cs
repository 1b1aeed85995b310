/*
 * A binding that refers to exactly one dotted path, held in Path.
 */
namespace UiData
{
	using System.Collections.Generic;

	/// <summary>
	/// A general binding, path-based
	/// </summary>
	[System.Serializable]
	public class UIBinding : UIBaseBinding
	{
		/// <summary>
		/// Path separated by dots, like Foo.Bar.Deeper
		/// </summary>
		public string Path;

		/// <summary>
		/// Gets the referenced path in a string form.
		/// </summary>
		public override IList<string> ReferencedPaths
		{
			get
			{
				// A new one-element list is built on every read, so changing it does not affect
				// the binding; a null Path gives a list holding null.
				return new List<string>()
					{
						this.Path
					};
			}
		}
	}
}
