/*
 * Maps a binding direction to the work it needs: Bidirectional needs both view tracking and view
 * updates, while each one-way direction needs only one of them.
 */
namespace UiData
{
	/// <summary>
	/// Extensions to check whether binding direction needs another behaviour.
	/// </summary>
	public static class UIBindingDirectionExtensions
	{
		/// <summary>
		/// Whether this bind direction needs tracking of a view.
		/// </summary>
		/// <param name="val">Binding direction to check</param>
		/// <returns>
		/// If view needs to track an object.
		/// </returns>
		public static bool NeedsViewTracking(this UIBindingDirection val)
		{
			// The view is watched when changes flow from the view to the model.
			return (val == UIBindingDirection.Bidirectional) || (val == UIBindingDirection.ViewToModelOnly);
		}

		/// <summary>
		/// Whether this bind direction needs the view to get updated on external changes.
		/// </summary>
		/// <param name="val">Direction to check</param>
		/// <returns>
		/// Whether the view needs to get updated externally.
		/// </returns>
		public static bool NeedsViewUpdate(this UIBindingDirection val)
		{
			// The view is refreshed when changes flow from the model to the view.
			return (val == UIBindingDirection.Bidirectional) || (val == UIBindingDirection.ModelToViewOnly);
		}
	}
}
