/*
 * The person a Hostage mission protects. Init marks it as the mission's hostage (Inst, tag
 * "Hostage") and tells its Animator whether it stands in a story cutscene. SetUnderAttack turns it
 * to face the attacking monster and plays its under-attack animation.
 */
using UnityEngine;

namespace MH
{
    public class Hostage : MonoBehaviour
    {
        public static Hostage Inst { get; private set; }

        private Animator _animator;

        public void Init(bool isCutscene)
        {
            Inst = this;
            gameObject.tag = Tags.Hostage;
            _animator = GetComponentInChildren<Animator>();
            if (_animator != null)
            {
                _animator.SetBool("IsCutscene", isCutscene);
            }
        }

        public void SetUnderAttack(Transform monster)
        {
            var direction = monster.position - transform.position;
            direction.y = 0;
            if (direction.sqrMagnitude > 0f)
            {
                transform.rotation = Quaternion.LookRotation(direction);
            }
            if (_animator != null)
            {
                _animator.SetBool("IsUnderAttack", true);
            }
        }

        private void OnDestroy()
        {
            if (Inst == this)
            {
                Inst = null;
            }
        }
    }
}
