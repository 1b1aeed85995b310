/*
 * Wraps one value so that assigning it makes every dependent binding re-read its context and then
 * raises the change event. The setter gathers the dependents from the base class, stores the
 * value, notifies each binding, and only then calls InvokeOnChange. BaseValue exposes the stored
 * value when it is itself a Context.
 */
namespace UiData
{
	using UnityEngine;

	/// <summary>
	/// A class that holds a simple runtime value, and notifies interested parties.
	/// </summary>
	/// <typeparam name="T">Type of the stored instance.</typeparam>
	public class VariableContext<T> : VariableContext
	{
		/// <summary>
		/// Value to be stored by the context.
		/// </summary>
		private T _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="VariableContext{T}"/> class.
		/// </summary>
		/// <param name="value">Initial value to wrap</param>
		public VariableContext(T value)
		{
			this._value = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VariableContext{T}"/> class.
		/// </summary>
		/// <param name="value">Initial value to wrap</param>
		/// <param name="onChange">Delegate to register initially with <see cref="VariableContext.OnChange"/></param>
		public VariableContext(T value, VariableContextChangeDelegate onChange) : this(value)
		{
			this.OnChange += onChange;
		}

		/// <summary>
		/// Gets current stored value.
		/// </summary>
		public T Value
		{
			get
			{
				return this._value;
			}

			set
			{
				// The dependents are gathered before the value is stored, and they are notified
				// only after it, so each binding reads the new value.
				var toCheck = GetDependenciesAndCleanup();

				this._value = value;
				foreach (var binding in toCheck)
				{
					// A MissingReferenceException, which Unity throws when a destroyed object is
					// used, is swallowed so that the remaining bindings are still notified.
					try
					{
						binding.OnContextChange();
					}
					catch (MissingReferenceException)
					{
					}
				}

				InvokeOnChange();
			}
		}

		/// <summary>
		/// Gets the underlying object or null if the value is not based on a context struct.
		/// </summary>
		public override Context BaseValue
		{
			get
			{
				// The as cast yields null for value types and for any value that is not a Context.
				return this._value as Context;
			}
		}
	}
}
