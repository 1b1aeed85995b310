/*
 * Runs the bound command with no arguments when a pointer is released over this object; does
 * nothing while no command is bound.
 */
namespace UiData{
  using UnityEngine;
  using System;
  using System.Reflection;
  using UnityEngine.EventSystems;

  [AddComponentMenu("NData/Pointer Up Binding")]
  [Serializable]
  public class UIPointerUpBinding : UICommandBinding, IPointerUpHandler {
    void OnPointerAction()
    {
      if (_command == null)
        return;
      _command.DynamicInvoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
      OnPointerAction();
    }
  }
}
