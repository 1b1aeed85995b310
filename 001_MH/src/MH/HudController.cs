/*
 * On wake, takes the first EventSystem in the scene, logging an error if there is none or more
 * than two, and removes its StandaloneInputModule if it has one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace MH
{
    public class HudController : MonoBehaviour
    {
        private EventSystem eventSystem;
        private void Awake()
        {
            var eventSystems = FindObjectsOfType<EventSystem>();
            eventSystem = eventSystems.FirstOrDefault();
            if (eventSystem == null)
            {
                Debug.LogError("No event system found");
                return;
            }
            if (eventSystems.Count() > 1)
            {
                Debug.LogError("Multiple event systems");
            }
            var im = eventSystem.gameObject.GetComponent<StandaloneInputModule>();
            if (im)
            {
                Destroy(im);
            }
        }
    }
}
