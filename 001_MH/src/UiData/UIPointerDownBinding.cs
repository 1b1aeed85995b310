/*
 * Runs the bound command with no arguments when a pointer is pressed on this object; does nothing
 * while no command is bound.
 */
namespace UiData{
  using UnityEngine;
  using System;
  using System.Reflection;
  using UnityEngine.EventSystems;

  [AddComponentMenu("NData/Pointer Down Binding")]
  [Serializable]
  public class UIPointerDownBinding : UICommandBinding, IPointerDownHandler {
    void OnPointerAction() {
      if (_command == null)
        return;
      _command.DynamicInvoke();
    }

    public void OnPointerDown(PointerEventData eventData) {
      OnPointerAction();
    }
  }
}
