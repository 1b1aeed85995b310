/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: the component that
 * gives the bindings on its object and below it their context, passing each lookup on to the
 * context it holds.
 */
namespace UiData
{
	using System;

	using UnityEngine;

	public class UIDataContext : MonoBehaviour, IContext
	{
		protected IContext _context;

		public Delegate FindCommand(string path, IBinding binding)
		{
			return _context == null ? null : _context.FindCommand(path, binding);
		}

		public Property<T> FindProperty<T>(string path, IBinding binding)
		{
			return _context == null ? null : _context.FindProperty<T>(path, binding);
		}

		public Property<int> FindEnumProperty(string path, IBinding binding)
		{
			return _context == null ? null : _context.FindEnumProperty(path, binding);
		}

		public Collection FindCollection(string path, IBinding binding)
		{
			return _context == null ? null : _context.FindCollection(path, binding);
		}

		/// <summary>
		/// The property at the path whatever its value type, for bindings that convert values.
		/// </summary>
		internal Property FindBaseProperty(string path, IBinding binding)
		{
			return _context == null ? null : Context.Find(_context, path, binding, Context.NodeToBaseProperty);
		}
	}
}
