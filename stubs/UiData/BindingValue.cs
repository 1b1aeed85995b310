/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: reads and writes a
 * bound property whatever its value type, for the bindings that convert values to bool or double.
 */
namespace UiData
{
	using System;
	using System.Globalization;
	using System.Reflection;

	internal sealed class BindingValue
	{
		private readonly Property _property;
		private readonly MethodInfo _get;
		private readonly MethodInfo _set;
		private readonly Type _valueType;

		public BindingValue(Property property)
		{
			_property = property;
			var type = property.GetType();
			while (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Property<>))
			{
				type = type.BaseType;
			}
			_valueType = type.GetGenericArguments()[0];
			_get = type.GetMethod("GetValue");
			_set = type.GetMethod("SetValue");
		}

		public object Get()
		{
			return _get.Invoke(_property, null);
		}

		/// <summary>
		/// bool as itself, a number as not zero, a string as not empty, anything else as not null.
		/// </summary>
		public bool GetBool()
		{
			var value = Get();
			if (value is bool)
			{
				return (bool)value;
			}
			if (value is string)
			{
				return ((string)value).Length > 0;
			}
			if (value is IConvertible && !(value is Enum))
			{
				return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0d;
			}
			return value != null;
		}

		public double GetDouble()
		{
			var value = Get();
			return value == null ? 0d : Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}

		public void SetDouble(double value)
		{
			object converted = _valueType.IsEnum
				? Enum.ToObject(_valueType, (long)Math.Round(value))
				: Convert.ChangeType(value, _valueType, CultureInfo.InvariantCulture);
			_set.Invoke(_property, new[] { converted });
		}
	}
}
