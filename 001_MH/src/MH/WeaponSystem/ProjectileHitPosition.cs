/*
 * Records where a shot lands: a world point, the same point in hitbox-local space when a hitbox is
 * given, and the struck objects. The same position is later re-read from the owner's transform, so
 * the hit stays attached to a moving body. It also carries the parent and point for the impact
 * effect, plus lookups for the hitbox's hit detector and surface material.
 */
using UnityEngine;

namespace MH.WeaponSystem {
    public class ProjectileHitPosition {
        public ProjectileHitPosition(Vector3 positionInWorldSpace, Transform hitbox = null, GameObject victim = null, GameObject victimOwner = null) {
            PositionInWorldSpace = positionInWorldSpace;
            if (hitbox != null) {
                Hitbox = hitbox;
                // Without a hitbox this stays at zero.
                PositionInHitboxSpace = hitbox.InverseTransformPoint(positionInWorldSpace);
            }
            Victim = victim;
            VictimOwner = victimOwner;
        }

        public Transform Hitbox { get; private set; }
        public Vector3 PositionInHitboxSpace { get;  private set; }
        public Vector3 PositionInWorldSpace { get; private set; }
        public GameObject Victim { get; private set; }
        public GameObject VictimOwner { get; private set; }

        public Transform EndEffectParent { get; private set; }
        public Vector3 EndEffectPoint { get; private set; }

        /// <summary>
        /// Projectiles use these values to parent and place the end effect they spawn.
        /// </summary>
        public void SetEndEffectData(Transform endEffectParent, Vector3 endEffectPoint) {
            EndEffectParent = endEffectParent;
            EndEffectPoint = endEffectPoint;
        }

        public Vector3 ResultingPosition {
            get {
                // With an owner, the local point is mapped through the owner's transform. With no
                // hitbox it is zero, so the owner's origin comes back. Without an owner, the
                // original world point is returned.
                return (VictimOwner != null) ? VictimOwner.transform.TransformPoint(PositionInHitboxSpace) : PositionInWorldSpace;
            }
        }

        public HitDetector HitDetector {
            get {
                return (Hitbox != null) ? Hitbox.GetComponent<HitDetector>() : null;
            }
        }

        public PhysicMaterial Material {
            get {
                // The collider's physic material selects the surface-specific end effect.
                return (Hitbox != null && Hitbox.collider != null) ? Hitbox.collider.sharedMaterial : null;
            }
        }

        public void ImpactHappend() {
            // Needs a hitbox that carries a HitDetector.
            HitDetector.ImpactHappened();
        }
    }
}
