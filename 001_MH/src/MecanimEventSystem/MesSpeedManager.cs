/*
 * Plays each Animator state of a weapon at its own speed. OverrideSpeed sets a state's speed,
 * MultiplySpeed scales it (boosts stack), and every frame the Animator runs at the speed of the
 * state it is in, 1 for a state not listed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MecanimEventSystem
{
    public class MesSpeedManager : MonoBehaviour
    {
        private readonly Dictionary<string, float> _speeds = new Dictionary<string, float>();
        private Animator _animator;

        public void OverrideSpeed(string state, float speed)
        {
            _speeds[state] = speed;
        }

        public void MultiplySpeed(string state, float multiplier)
        {
            _speeds[state] = GetOverrideSpeed(state) * multiplier;
        }

        public float GetOverrideSpeed(string state)
        {
            float speed;
            return _speeds.TryGetValue(state, out speed) ? speed : 1f;
        }

        private void Update()
        {
            if (_animator == null)
            {
                _animator = GetComponentInChildren<Animator>();
                if (_animator == null)
                {
                    return;
                }
            }
            var info = _animator.GetCurrentAnimatorStateInfo(0);
            var speed = 1f;
            foreach (var item in _speeds)
            {
                if (info.IsName(item.Key))
                {
                    speed = item.Value;
                    break;
                }
            }
            _animator.speed = speed;
        }
    }
}
