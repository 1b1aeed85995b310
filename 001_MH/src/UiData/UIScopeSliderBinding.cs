/*
 * Links a bound number to the normalizedValue of a sibling ScopeSlider in both directions.
 */
namespace UiData {
  using System;
  using UnityEngine.UI;

  [Serializable]
  public class UIScopeSliderBinding : UiPollingCustomBoundsNumericBinding {
    private ScopeSlider _uiSliderReceiver;

    public UIScopeSliderBinding() {
    }

    public override void Awake() {
      base.Awake();
      _uiSliderReceiver = this.gameObject.GetComponent<ScopeSlider>();
    }

    protected override double GetValue() {
      // Without a ScopeSlider, reads give 0 and writes are dropped.
      if (_uiSliderReceiver != null)
        return _uiSliderReceiver.normalizedValue;
      return 0;
    }

    protected override void SetValue(double val) {
      // The double is narrowed to float, so small differences can be lost.
      if (_uiSliderReceiver != null)
        _uiSliderReceiver.normalizedValue = (float)val;
    }
  }
}
