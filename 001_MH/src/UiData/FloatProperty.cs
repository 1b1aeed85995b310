/*
 * Float property that treats values differing by at most 0.0001 as equal.
 */
namespace UiData
{
	using System;

	/// <summary>
	/// Property containing a float value.
	/// </summary>
	public class FloatProperty : Property<float>
	{
		/// <summary>
		/// Check whether the specified value is different from current.
		/// </summary>
		/// <param name="value">Value to check</param>
		/// <returns>
		/// true if the value is different.
		/// </returns>
		protected override bool IsValueDifferent(float value)
		{
			// For example, 1.0 against 1.00005 differs by 0.00005, so this returns false.
			return Math.Abs(GetValue() - value) > 0.0001f;
		}
	}
}
