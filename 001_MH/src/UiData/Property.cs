/*
 * Base type for bindable values: subclasses call OnValueChanged after their value changes, and
 * every handler on OnChange is then invoked with no arguments.
 */
namespace UiData
{
	/// <summary>
	/// Property surface for the UI system.<br/>
	/// Represents a dynamic value retrieved from a Context Chain.<br/>
	/// <example>
	/// <para>Example:</para>
	/// <code>
	/// var foo = new Property&lt;ElphieScreen&gt;(null);
	/// foo.OnChange += FooChanged;
	/// 
	/// protected void FooChanged()
	/// {
	///     Debug.Log("Foo changed");
	/// }
	///
	/// // Set a new value
	/// // FooChanged called
	/// foo.Value = ElphieScreen.PartyScreen;
	/// </code>
	/// </example>
	/// </summary>
	public abstract class Property : IBindingPathTarget
	{
		/// <summary>
		/// Called when the value changes.
		/// </summary>
		public event NotifyPropertyChanged OnChange;

		/// <summary>
		/// Notify interested parties that the data has changed.
		/// </summary>
		protected void OnValueChanged()
		{
			// With no handler subscribed the event is null, and calling it would throw, so the
			// call is skipped.
			if (OnChange != null)
			{
				OnChange();
			}
		}
	}
}
