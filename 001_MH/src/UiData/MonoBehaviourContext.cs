/*
 * Lets a Unity component act as a binding context by passing itself, the dotted path and the
 * requesting binding to static helpers on Context, which do the path walk. The lookups differ only
 * in the helper called or the converter passed last, which decides what the node found at the end
 * of the path is turned into.
 */
namespace UiData
{
	using System;

	using UnityEngine;

	/// <summary>
	/// A version of Context that works with Unity Runtime.
	/// </summary>
	public class MonoBehaviourContext : MonoBehaviour, IContext
	{
		/// <summary>
		/// Find a command by a specified path.
		/// </summary>
		/// <param name="path">
		/// Path separated by dots.
		/// </param>
		/// <param name="binding">
		/// Context
		/// </param>
		/// <returns>Command</returns>
		public Delegate FindCommand(string path, IBinding binding)
		{
			// Context.NodeToDelegate is the converter here, so the found node comes back as a
			// Delegate.
			return Context.Find(
				this,
				path,
				binding,
				Context.NodeToDelegate);
		}

		/// <summary>
		/// Find a property by a specified path.<br/>
		/// Type must match the path exactly or Exception is thrown.
		/// </summary>
		/// <param name="path">
		/// Path separated by dots.
		/// </param>
		/// <param name="binding">
		/// Context
		/// </param>
		/// <returns>Property</returns>
		public Property<T> FindProperty<T>(string path, IBinding binding)
		{
			// Typed lookup goes through Context.FindProperty<T> instead of Find with a converter.
			return Context.FindProperty<T>(this, path, binding);
		}

		/// <summary>
		/// Find an enum property by a specified path.<br/>
		/// Type must match the path exactly or Exception is thrown.
		/// </summary>
		/// <param name="path">
		/// Path separated by dots.
		/// </param>
		/// <param name="binding">
		/// Context
		/// </param>
		/// <returns>Property</returns>
		public Property<int> FindEnumProperty(string path, IBinding binding)
		{
			// The result is a Property<int>, so callers work with the enum's integer value.
			return Context.Find(
				this,
				path,
				binding,
				Context.NodeToEnumProperty);
		}

		/// <summary>
		/// Find a collection by a specified path.
		/// </summary>
		/// <param name="path">
		/// Path separated by dots.
		/// </param>
		/// <param name="binding">
		/// Context
		/// </param>
		/// <returns>Collection</returns>
		public Collection FindCollection(string path, IBinding binding)
		{
			return Context.Find(
				this,
				path,
				binding,
				Context.NodeToCollection);
		}
	}
}
