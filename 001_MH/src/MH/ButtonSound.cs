/*
 * Plays a Master Audio sound, "click" unless changed in the Inspector, when a pointer presses this
 * UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace MH
{
    public class ButtonSound : MonoBehaviour, IPointerDownHandler
    {
        [SerializeField]
        string _pointerDownSound = "click";

        public void OnPointerDown(PointerEventData eventData)
        {
            MasterAudio.PlaySound(_pointerDownSound);
        }
    }
}
