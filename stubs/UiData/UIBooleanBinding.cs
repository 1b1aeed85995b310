/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: a binding that
 * shows a property as a bool (a number as not zero, a string as not empty) through ApplyNewValue on
 * each change.
 */
namespace UiData
{
	public abstract class UIBooleanBinding : UIBinding
	{
		private Property _property;
		private BindingValue _value;

		protected override void Bind()
		{
			base.Bind();
			var context = GetContext(Path);
			_property = context == null ? null : context.FindBaseProperty(Path, this);
			if (_property == null)
			{
				return;
			}
			_value = new BindingValue(_property);
			_property.OnChange += OnChange;
			OnChange();
		}

		protected override void Unbind()
		{
			base.Unbind();
			if (_property != null)
			{
				_property.OnChange -= OnChange;
			}
			_property = null;
			_value = null;
		}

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
