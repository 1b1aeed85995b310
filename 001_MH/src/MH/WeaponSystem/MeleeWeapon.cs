/*
 * Weapon with no firing logic: Shoot does nothing, and the end of an attack is reported by
 * invoking OnAttackEnd after the base shoot-stop handling.
 */
using System;
using UnityEngine;

namespace MH.WeaponSystem
{
    public class MeleeWeapon : WeaponBase
    {
        public Action OnAttackEnd = () => { };

        public Transform Tip => Constructor.MeleeTip;
        
        public override void Shoot(Vector3 aDirection, bool isScope)
        {
        }

        public override void BindFSM()
        {
            base.BindFSM();
        }

        protected override void OnStopShoot()
        {
            base.OnStopShoot();
            OnAttackEnd();
        }
    }
}
