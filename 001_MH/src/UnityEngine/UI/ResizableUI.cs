/*
 * Raises OnChanged with itself whenever its rect's dimensions change; FreeContentSizeFitter and
 * VerticalList use this to learn that a child resized.
 */
namespace UnityEngine.UI
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;

    [ExecuteInEditMode]
    public class ResizableUI : UIBehaviour, IUIEvent
    {
        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            if (OnChanged != null)
            {
                OnChanged(this);
            }
        }

        public event Action<UIBehaviour> OnChanged;
    }
}
