/*
 * Shows or hides this GameObject from a bound boolean.
 */
namespace UiData{
  using UnityEngine;
  using System;

  [AddComponentMenu("NData/Visibility Binding")]
  [Serializable]
  public class UIVisibilityBinding : UIBooleanBinding {
    public UIVisibilityBinding() {
    }

    /// <summary>
    /// Reads activeSelf, so this stays true even while a parent is inactive.
    /// </summary>
    public bool Visible { get { return gameObject.activeSelf; } }

    protected override void ApplyNewValue(bool newValue) {
      UIUtils.SetVisible(this.gameObject, newValue);
      CheckListItem();
    }
  }
}
