/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: a property holding
 * one value; SetValue stores a value that IsValueDifferent reports as new and then notifies
 * OnChange.
 */
namespace UiData
{
	using System.Collections.Generic;

	public class Property<T> : Property
	{
		private T _value;

		public Property()
		{
		}

		public Property(T value)
		{
			_value = value;
		}

		public T GetValue()
		{
			return _value;
		}

		public virtual void SetValue(T value)
		{
			if (!IsValueDifferent(value))
			{
				return;
			}
			_value = value;
			OnValueChanged();
		}

		protected virtual bool IsValueDifferent(T value)
		{
			return !EqualityComparer<T>.Default.Equals(_value, value);
		}
	}
}
