/*
 * Bool property that counts a change only when the new value differs from the current one.
 */
namespace UiData
{
    /// <summary>
    /// Property containing a bool value.
    /// </summary>
    public class BoolProperty : Property<bool>
    {
        /// <summary>
        /// Check whether the specified value is different from current.
        /// </summary>
        /// <param name="value">Value to check</param>
        /// <returns>
        /// true if the value is different.
        /// </returns>
        protected override bool IsValueDifferent(bool value)
        {
            // For example, true over true returns false, and only true over false or false over
            // true returns true.
            return GetValue() != value;
        }
    }
}
