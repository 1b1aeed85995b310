/*
 * Sways the scoped view a little, as a held weapon does: while ShakeEnabled the object wobbles
 * around its rest rotation by up to Amplitude degrees times ShakeMultiplier (less for a steadier
 * weapon).
 */
using UnityEngine;

namespace MH
{
    public class ShakeScope : MonoBehaviour
    {
        public float Amplitude = 0.5f;
        public float Frequency = 0.7f;

        private Quaternion _restRotation;
        private bool _shakeEnabled;

        public float ShakeMultiplier { get; set; }

        public bool ShakeEnabled
        {
            get { return _shakeEnabled; }
            set
            {
                if (_shakeEnabled && !value)
                {
                    transform.localRotation = _restRotation;
                }
                _shakeEnabled = value;
            }
        }

        private void Awake()
        {
            ShakeMultiplier = 1f;
            _restRotation = transform.localRotation;
        }

        private void Update()
        {
            if (!_shakeEnabled)
            {
                return;
            }
            var t = Time.unscaledTime * Frequency * 2f * Mathf.PI;
            var amplitude = Amplitude * ShakeMultiplier;
            transform.localRotation = _restRotation * Quaternion.Euler(Mathf.Sin(t) * amplitude, Mathf.Sin(t * 0.5f) * amplitude, 0f);
        }
    }
}
