/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: a binding that
 * shows a numeric property as a double through ApplyNewValue on each change, and can write a number
 * back.
 */
namespace UiData
{
	public abstract class UiNumericBinding : UIValueBinding
	{
		protected override void OnChange()
		{
			base.OnChange();
			if (_value != null)
			{
				ApplyNewValue(_value.GetDouble());
			}
		}

		protected abstract void ApplyNewValue(double val);

		/// <summary>
		/// Writes a number to the bound property, converted to its type.
		/// </summary>
		protected void SetNumericValue(double val)
		{
			if (_value != null)
			{
				_value.SetDouble(val);
			}
		}
	}
}
