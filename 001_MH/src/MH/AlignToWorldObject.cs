/*
 * Keeps a UI element over a point in the world: each LateUpdate it moves to the screen position of
 * Target plus WorldOffset, seen through the current top camera. It hides while the point is behind
 * the camera, unless IsAlwaysOnScreen, which instead clamps it to the screen's edges.
 */
using UnityEngine;

namespace MH
{
    public class AlignToWorldObject : MonoBehaviour
    {
        public Transform Target;
        public bool IsAlwaysOnScreen;
        public Vector3 WorldOffset;

        private CameraStack _cameraStack;

        private void LateUpdate()
        {
            if (Target == null)
            {
                return;
            }
            if (_cameraStack == null)
            {
                _cameraStack = ContainerHolder.Container.Resolve<CameraStack>();
            }
            var cam = _cameraStack != null && _cameraStack.TopCamera != null ? _cameraStack.TopCamera : Camera.main;
            if (cam == null)
            {
                return;
            }
            var screen = cam.WorldToScreenPoint(Target.position + WorldOffset);
            var visible = screen.z > 0f;
            if (IsAlwaysOnScreen)
            {
                screen.x = Mathf.Clamp(screen.x, 0f, Screen.width);
                screen.y = Mathf.Clamp(screen.y, 0f, Screen.height);
                visible = true;
            }
            transform.position = new Vector3(screen.x, screen.y, transform.position.z);
            transform.localScale = visible ? Vector3.one : Vector3.zero;
        }
    }
}
