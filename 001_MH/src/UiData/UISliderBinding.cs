/*
 * Links a bound number to a sibling Slider's normalizedValue, which Unity maps between minValue
 * and maxValue as 0 to 1.
 */
namespace UiData {
  using System;
  using UnityEngine.UI;

  [Serializable]
  public class UISliderBinding : UiPollingCustomBoundsNumericBinding {
    private Slider _UiSliderReceiver;

    public UISliderBinding() {
    }

    public override void Awake() {
      base.Awake();
      _UiSliderReceiver = this.gameObject.GetComponent<Slider>();
    }

    protected override double GetValue() {
      // Without a Slider, reads give 0 and writes are dropped.
      if (_UiSliderReceiver != null)
        return _UiSliderReceiver.normalizedValue;
      return 0;
    }

    protected override void SetValue(double val) {
      if (_UiSliderReceiver != null)
        _UiSliderReceiver.normalizedValue = (float)val;
    }
  }
}
