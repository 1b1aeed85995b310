/*
 * A UI element that tells its layout parents when it changes (for example when its size changes).
 */
namespace UnityEngine.UI
{
    using System;
    using UnityEngine.EventSystems;

    public interface IUIEvent
    {
        event Action<UIBehaviour> OnChanged;
    }
}
