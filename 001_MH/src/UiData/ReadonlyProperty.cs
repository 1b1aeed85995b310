/*
 * Property whose public SetValue does nothing, so only code in the same assembly can change it,
 * through InternalSetValue.
 */
namespace UiData
{
    /// <summary>
    /// A Property with a readonly value.
    /// </summary>
    /// <typeparam name="T">Type of the property value.</typeparam>
    public class ReadonlyProperty<T> : Property<T>
    {
        /// <summary>
        /// Internal funcion to set the value
        /// </summary>
        /// <param name="value">Value to be set</param>
        internal void InternalSetValue(T value)
        {
            // base.SetValue skips the empty override below and runs the setter inherited from
            // Property<T>.
            base.SetValue(value);
        }

        /// <summary>
        /// Property should not be set by consumers
        /// </summary>
        /// <param name="value">Ignored</param>
        public override void SetValue(T value)
        {
        }
    }
}
