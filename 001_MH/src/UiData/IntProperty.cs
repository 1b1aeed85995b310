/*
 * Int property whose change test is exact equality, so any different integer, even by one, counts.
 */
namespace UiData
{
	/// <summary>
	/// Property containing an int value.
	/// </summary>
	public class IntProperty : Property<int>
	{
		/// <summary>
		/// Check whether the specified value is different from current.
		/// </summary>
		/// <param name="value">Value to check</param>
		/// <returns>
		/// true if the value is different.
		/// </returns>
		protected override bool IsValueDifferent(int value)
		{
			return GetValue() != value;
		}
	}
}
