/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: the non-generic
 * variable context. A binding whose path passes through it is recorded as a dependency; when the
 * value is replaced, the dependencies are handed over (and forgotten: each re-binding records
 * itself again) and OnChange is raised.
 */
namespace UiData
{
	using System.Collections.Generic;

	public abstract class VariableContext : IBindingPathTarget
	{
		private readonly List<IBinding> _dependencies = new List<IBinding>();

		public event VariableContextChangeDelegate OnChange;

		/// <summary>
		/// The stored value when it is a Context, else null.
		/// </summary>
		public abstract Context BaseValue { get; }

		public void AddBindingDependency(IBinding binding)
		{
			if (binding != null && !_dependencies.Contains(binding))
			{
				_dependencies.Add(binding);
			}
		}

		/// <summary>
		/// The recorded bindings that are still alive; the record is emptied.
		/// </summary>
		protected List<IBinding> GetDependenciesAndCleanup()
		{
			var result = new List<IBinding>();
			foreach (var binding in _dependencies)
			{
				var unityObject = binding as UnityEngine.Object;
				if (ReferenceEquals(unityObject, null) || unityObject != null)
				{
					result.Add(binding);
				}
			}
			_dependencies.Clear();
			return result;
		}

		protected void InvokeOnChange()
		{
			if (OnChange != null)
			{
				OnChange();
			}
		}
	}
}
