/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: a binding that
 * shows a property as a bool (a number as not zero, a string as not empty) through ApplyNewValue on
 * each change.
 */
namespace UiData
{
	public abstract class UIBooleanBinding : UIValueBinding
	{
		protected override void OnChange()
		{
			base.OnChange();
			if (_value != null)
			{
				ApplyNewValue(_value.GetBool());
			}
		}

		protected abstract void ApplyNewValue(bool newValue);

		/// <summary>
		/// Visibility of a list item changes the list's layout; the port has no list layout
		/// binding to tell, so there is nothing to do.
		/// </summary>
		protected void CheckListItem()
		{
		}
	}
}
