/*
 * Base for scripted impact effects: Init stores the projectile, hit detector and position, and
 * Play does nothing unless overridden.
 */
using MH;
using UnityEngine;

namespace MH.WeaponSystem
{
    public abstract class EndEffectBase : MonoBehaviour
    {
        protected SimpleProjectile _owner;
        protected HitDetector _target;
        protected Vector3 _position;

        /// <summary>
        /// The impactImmediately flag is not used here and is left to subclasses.
        /// </summary>
        public virtual void Init(SimpleProjectile owner, HitDetector target, Vector3 position, bool impactImmediately)
        {
            _owner = owner;
            _target = target;
            _position = position;
        }

        public virtual void Play()
        {
        }
    }
}
