/*
 * Keeps a visibility flag per VisibilityLayer and announces each change through OnChangeVisible,
 * so listeners can show or hide their objects when one call sets several layers at once. Layers
 * that were never set read as visible.
 */
using System;
using System.Collections.Generic;

namespace MH
{
	/// <summary>
	/// Visibility layer switcher instance.
	/// Allows to show/hide an instance of object.
	/// Uses flags marking to allow layer interference.
	/// </summary>
	public class VisibilityLayerSwitcher : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Raised when the visibility of a layer is set.
		/// </summary>
		public event System.Action<VisibilityLayer, bool>  OnChangeVisible = (layer, isVisible)=>{};

		/// <summary>
		/// The is layer visible.
		/// </summary>
		Dictionary<VisibilityLayer, bool> isLayerVisible = new Dictionary<VisibilityLayer, bool>();

		/// <summary>
		/// Sets the state of one or multiple layers.
		/// </summary>
		/// <param name="isVisible">If set to <c>true</c> is visible.</param>
		/// <param name="layers">Layers.</param>
		public void SetLayerVisibility(bool isVisible, params VisibilityLayer[] layers)
		{
			// Iterate all layers an set state
			for (int layerId = 0; layerId < layers.Length; layerId++) {
				// The event fires before the dictionary is updated, so a handler that calls
				// GetLayerVisibility still sees the old value. It also fires when the value does
				// not change, and twice for a layer listed twice.
				OnChangeVisible(layers[layerId], isVisible);
				isLayerVisible[layers[layerId]] = isVisible;
			}
		}

		/// <summary>
		/// Gets the layer visibility.
		/// </summary>
		/// <returns><c>true</c>, if layer visibility was gotten, <c>false</c> otherwise.</returns>
		/// <param name="layer">Layer.</param>
		public bool GetLayerVisibility(VisibilityLayer layer)
		{
			bool isVisible;

			if(isLayerVisible.TryGetValue(layer, out isVisible)) return isVisible;

			return true;
		}
	}
}
