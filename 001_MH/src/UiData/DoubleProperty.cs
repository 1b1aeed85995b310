/*
 * Double property that compares with a tolerance of 0.000001 rather than exact equality.
 */
namespace UiData
{
	using System;

	/// <summary>
	/// Property containing a double value.
	/// </summary>
	public class DoubleProperty : Property<double>
	{
		/// <summary>
		/// Check whether the specified value is different from current.
		/// </summary>
		/// <param name="value">Value to check</param>
		/// <returns>
		/// true if the value is different.
		/// </returns>
		protected override bool IsValueDifferent(double value)
		{
			// For example, 2.0 against 2.0000005 differs by 0.0000005, so this returns false.
			return Math.Abs(GetValue() - value) > 0.000001d;
		}
	}
}
