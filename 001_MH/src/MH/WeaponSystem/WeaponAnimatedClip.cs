/*
 * Extends the projectile weapon with a clip that turns a fixed angle whenever an animation event
 * fires. The turn speed is derived from the fire rate, and leaving reload is blocked until the
 * turn completes.
 */
using System.Collections;

namespace MH.WeaponSystem
{
    using UnityEngine;

    public class WeaponAnimatedClip : ProjectileWeapon
    {
        [SerializeField]
        private float _clipRotateAngle = 30.0f;

        private Quaternion _clipDefaultRotation;
        private float _speed;

        public bool IsRotatingClip { get; private set; }

        protected override void Awake()
        {
            base.Awake();

            _clipDefaultRotation = Constructor.ClipPoint.localRotation;

            WeaponAnimEventDispatcher.OnClipAnimate += AnimateClip;
            WeaponAnimEventDispatcher.OnClipReset += ResetClip;
        }

        protected override void Start()
        {
            base.Start();

            // Degrees per second, so one turn takes one fire period. Example: 30° at RateOfFire 2
            // gives 60°/s, finishing in 0.5 s.
            _speed = _clipRotateAngle * Preset.RateOfFire;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (WeaponAnimEventDispatcher != null)
            {
                WeaponAnimEventDispatcher.OnClipAnimate -= AnimateClip;
                WeaponAnimEventDispatcher.OnClipReset -= ResetClip;
            }
        }

        public override bool CanExitReload()
        {
            // Holds the reload state until the clip has finished turning.
            return !IsRotatingClip;
        }

        public void ResetClip()
        {
            Constructor.ClipPoint.transform.localRotation = _clipDefaultRotation;
        }

        public void AnimateClip()
        {
             StartCoroutine(DoRotateClip());
        }

        private IEnumerator DoRotateClip()
        {
            IsRotatingClip = true;

            var angle = _clipRotateAngle;

            // Turns by unscaled time, so slow motion does not slow the turn. The last frame may
            // overshoot slightly before the angles are canonized.
            while (angle > 0)
            {
                Constructor.ClipPoint.Rotate(Vector3.right, -Time.unscaledDeltaTime * _speed);
                angle -= Time.unscaledDeltaTime * _speed;
                yield return null;
            }

            var rotation = Constructor.ClipPoint.rotation.eulerAngles;
            Constructor.ClipPoint.eulerAngles = rotation.Canonize();
            IsRotatingClip = false;
        }
    }
}
