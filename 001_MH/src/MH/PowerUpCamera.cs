/*
 * The camera that draws the consumable effects over the view: a damage boost or a time slow turns
 * it on with that effect; the death scene turns it off.
 */
using UnityEngine;

namespace MH
{
    public class PowerUpCamera : MonoBehaviour
    {
        [SerializeField] private GameObject _damageUpEffect;
        [SerializeField] private GameObject _timeSlowEffect;

        public void SetCameraState(bool isOn)
        {
            var cameraComponent = GetComponent<Camera>();
            if (cameraComponent != null)
            {
                cameraComponent.enabled = isOn;
            }
        }

        public void OnDamageUpUsed()
        {
            SetCameraState(true);
            if (_damageUpEffect != null)
            {
                _damageUpEffect.SetActive(true);
            }
        }

        public void OnTimeSlowUsed()
        {
            SetCameraState(true);
            if (_timeSlowEffect != null)
            {
                _timeSlowEffect.SetActive(true);
            }
        }
    }
}
