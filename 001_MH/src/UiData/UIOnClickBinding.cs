/*
 * Runs the bound command with no arguments each time the sibling Button is clicked, subscribing in
 * Awake and unsubscribing in OnDestroy.
 */
namespace UiData {
  using UnityEngine;
  using UnityEngine.UI;
  using System;
  using UnityEngine.EventSystems;

  [AddComponentMenu("NData/OnClick Binding")]
  [Serializable]
  public class UIOnClickBinding : UICommandBinding {

    Button button;

    public override void Awake() {
      base.Awake();
      button = this.GetComponent<Button>();
      // Without a Button only an error is logged, no listener is added, and OnDestroy then has
      // nothing to remove.
      if (button == null)
      {
        Debug.LogError(name + ": UIOnClickBinding requires Button component");
        return;
      }
      button.onClick.AddListener(OnClick);
    }

    void OnDestroy() {
      if (button != null)
      {
        button.onClick.RemoveListener(OnClick);
      }
    }

    void OnClick() {
      // A click is ignored while no command is bound.
      if (_command == null)
        return;
      _command.DynamicInvoke();
    }
  }
}
