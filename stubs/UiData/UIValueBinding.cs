/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: the
 * common part of the bindings that follow one property through a BindingValue (UIBooleanBinding,
 * UiNumericBinding). It subscribes to the property at Path on Bind and calls OnChange on each change.
 */
namespace UiData
{
	public abstract class UIValueBinding : UIBinding
	{
		private Property _property;
		private protected BindingValue _value;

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
	}
}
