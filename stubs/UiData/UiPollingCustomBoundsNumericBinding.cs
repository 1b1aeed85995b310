/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: a numeric binding to
 * a view control whose value is read every frame. The model's Min..Max maps to the control's 0..1;
 * model changes go to the control and, in a direction that tracks the view, a changed control value
 * goes to the model.
 */
namespace UiData
{
	public abstract class UiPollingCustomBoundsNumericBinding : UiNumericBinding
	{
		public UIBindingDirection Direction = UIBindingDirection.Bidirectional;
		public double Min = 0d;
		public double Max = 1d;

		private double _lastViewValue = double.NaN;

		protected abstract double GetValue();

		protected abstract void SetValue(double val);

		protected override void ApplyNewValue(double val)
		{
			if (!Direction.NeedsViewUpdate())
			{
				return;
			}
			SetValue(Max == Min ? 0d : (val - Min) / (Max - Min));
			_lastViewValue = GetValue();
		}

		protected virtual void Update()
		{
			if (!IsBound || !Direction.NeedsViewTracking())
			{
				return;
			}
			var viewValue = GetValue();
			if (viewValue != _lastViewValue)
			{
				_lastViewValue = viewValue;
				SetNumericValue(Min + viewValue * (Max - Min));
			}
		}
	}
}
