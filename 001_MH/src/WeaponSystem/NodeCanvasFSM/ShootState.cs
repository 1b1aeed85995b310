/*
 * Fires one shot. OnExecute picks the animation variant, starts it, calls Weapon.Shoot toward a
 * camera-based target point, may drop aim, then reports the shot start. OnStop reports the shot
 * end.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class ShootState : AnimationDependentState
    {
        [UnityDI.Dependency] private MH.MissionLogic _missionLogic;
        
        private bool IsLastShot;
        
        public ShootState()
        {
            stateName = "Shot";
            transitTime = 0.01f;
            waitUntilFinish = true;
            RestartOnAction = true;
        }

        public override void OnExecute()
        {
            // Read before Shoot, so one round left means this shot empties the weapon.
            IsLastShot = CurrentAmmo == 1;
            if(Weapon.Animation.IsQueueAnimated)
            {
                stateName = "ShotQueueStart";
                // Once the queue loop is running, later shots skip ShotQueueStart.
                SkipAnimation = IsQueueStarted;
            }
            else if (IsInScope && IsLastShot && Weapon.Animation.HaveAimLastShot)
            {
                stateName = "AimLastShot";
            }
            else if(IsInScope && Weapon.Animation.HaveAimShot)
            {
                stateName = "AimShot";
            }
            else if (IsLastShot && Weapon.Animation.HaveLastShot)
            {
                stateName = "LastShot";
            }
            else
            {
                stateName = "Shot";
            }
            base.OnExecute();
            Weapon.Shoot(GetTargetPoint(), IsInScope);
            // Aim is dropped on shooting only while rounds remain after this shot.
            if(FsmMediator.IsInScope && FsmMediator.ExitAimOnShoot && !IsLastShot)
                FsmMediator.OnChangeAim(false);
            FsmMediator.OnShootStart();
        }

        public override void OnStop()
        {
            base.OnStop();
            FsmMediator.OnShootEnd();
        }
        
        protected Vector3 GetTargetPoint()
        {
	        Transform camTransform = Weapon.MainCamera.transform;
			Vector3 targetPoint = camTransform.position + camTransform.forward * Weapon.Preset.FireRange;

			if (!IsInScope)
			{
				// The offset lies in the camera's view plane with a radius of up to half
				// BlindShootSpread; a spread of 2 moves the point up to 1 unit.
				Vector3 offset = camTransform.rotation * (Vector3)(Random.insideUnitCircle * (Weapon.Preset.BlindShootSpread / 2));
				targetPoint += offset;
			}
			return targetPoint;
        }

        protected override bool IsCanExit()
        {
            // Non-projectile weapons may always exit; projectile weapons defer to CanExitReload.
            return !(Weapon is MH.WeaponSystem.ProjectileWeapon) || ((MH.WeaponSystem.ProjectileWeapon)Weapon).CanExitReload();
        }
    }

}
