/*
 * Pointer helpers for closing panels on a tap outside them: whether a press or touch began this
 * frame, and whether the pointer is over given UI objects of a canvas.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MH.Utilities
{
    public static class InputUtils
    {
        public static bool HasInput()
        {
            return Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began);
        }

        private static Vector2 PointerPosition()
        {
            return Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
        }

        public static bool IsPointerOverUIObject(EventSystem eventSystem, GameObject canvas, GameObject target)
        {
            return IsPointerOverUIObjects(eventSystem, canvas, new[] { target });
        }

        /// <summary>
        /// True when a raycast of the canvas at the pointer hits one of the targets or a child of
        /// one.
        /// </summary>
        public static bool IsPointerOverUIObjects(EventSystem eventSystem, GameObject canvas, IEnumerable<GameObject> targets)
        {
            var raycaster = canvas.GetComponent<GraphicRaycaster>();
            if (raycaster == null)
            {
                return false;
            }
            var data = new PointerEventData(eventSystem) { position = PointerPosition() };
            var results = new List<RaycastResult>();
            raycaster.Raycast(data, results);
            var targetList = targets.Where(t => t != null).ToList();
            return results.Any(r => r.gameObject != null &&
                                    targetList.Any(t => r.gameObject == t || r.gameObject.transform.IsChildOf(t.transform)));
        }
    }
}
