/*
 * String property whose change test is the ordinal, case-sensitive String.Equals.
 */
namespace UiData
{
	using System;

	/// <summary>
	/// Property containing a string value.
	/// </summary>
	public class StringProperty : Property<string>
	{
		/// <summary>
		/// Check whether the specified value is different from current.
		/// </summary>
		/// <param name="value">Value to check</param>
		/// <returns>
		/// true if the value is different.
		/// </returns>
		protected override bool IsValueDifferent(string value)
		{
			// Two nulls compare equal, so null over null is no change, while null against any
			// non-null string is.
			return !String.Equals(GetValue(), value);
		}
	}
}
