/*
 * Turns the player's view with a dragged finger (or the mouse) by the GameInput sensitivities
 * times SensitivityModifier, which drops while zoomed. Yaw and pitch stay within the mission's
 * view limits around the starting direction. DisableInput stops the look for good (the monster's
 * fatal attack); ToggleInput blocks or frees it.
 */
using UnityEngine;

namespace MH
{
    public class RotationController : MonoBehaviour
    {
        /// <summary>
        /// A touch delta is in pixels, so a 20-pixel drag at sensitivity 1 and modifier 1 turns the
        /// view 2 degrees.
        /// </summary>
        public float TouchDegreesPerPixel = 0.1f;
        public float MouseDegreesPerUnit = 2f;

        private GameInput _gameInput;
        /// <summary>
        /// By default yaw is free through a full turn, and pitch stops one degree short of straight
        /// up or down.
        /// </summary>
        private float _hMin = -180f, _hMax = 180f, _vMin = -89f, _vMax = 89f;
        /// <summary>
        /// Yaw and pitch are degrees added on top of _baseRotation, not absolute angles.
        /// </summary>
        private float _yaw;
        private float _pitch;
        private Quaternion _baseRotation;
        private bool _disabled;
        private bool _blocked;

        public float SensitivityModifier { get; set; }

        private void Awake()
        {
            SensitivityModifier = 1f;
            // The starting rotation is captured once, and every limit is measured from it.
            _baseRotation = transform.localRotation;
        }

        private void Start()
        {
            // Update does nothing until GameInput has been resolved here.
            _gameInput = ContainerHolder.Container.Resolve<GameInput>();
        }

        public void SetRotationLimit(double hMin, double hMax, double vMin, double vMax)
        {
            _hMin = (float)hMin;
            _hMax = (float)hMax;
            _vMin = (float)vMin;
            _vMax = (float)vMax;
            // Rotating by zero clamps the current angles into the new limits at once. For example,
            // yaw 50 with a new hMax of 30 snaps to 30.
            Rotate(0f, 0f);
        }

        public void DisableInput()
        {
            _disabled = true;
        }

        public void ToggleInput(bool isBlocked)
        {
            _blocked = isBlocked;
        }

        private void Update()
        {
            // Nothing shown here clears _disabled again, while _blocked follows ToggleInput.
            if (_disabled || _blocked || _gameInput == null || !_gameInput.Enabled)
            {
                return;
            }
            // Touch takes priority over the mouse. Only the first touch counts, and only in its
            // Moved phase.
            if (Input.touchCount > 0)
            {
                var touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Moved)
                {
                    Rotate(touch.deltaPosition.x * TouchDegreesPerPixel * _gameInput.TouchSensivityX * SensitivityModifier,
                           touch.deltaPosition.y * TouchDegreesPerPixel * _gameInput.TouchSensivityY * SensitivityModifier);
                }
            }
            else if (Input.GetMouseButton(0))
            {
                Rotate(Input.GetAxis("Mouse X") * MouseDegreesPerUnit * _gameInput.MouseSensivityX * SensitivityModifier,
                       Input.GetAxis("Mouse Y") * MouseDegreesPerUnit * _gameInput.MouseSensivityY * SensitivityModifier);
            }
        }

        private void Rotate(float yawDelta, float pitchDelta)
        {
            _yaw = Mathf.Clamp(_yaw + yawDelta, _hMin, _hMax);
            _pitch = Mathf.Clamp(_pitch + pitchDelta, _vMin, _vMax);
            // Pitch is negated because a positive Euler X angle tilts down in Unity, so a positive
            // pitch looks up.
            transform.localRotation = _baseRotation * Quaternion.Euler(-_pitch, _yaw, 0f);
        }
    }
}
