/*
 * Applies area damage when a projectile's end effect starts. Init gathers every collider within
 * _radius of the impact point and hits one Body-part HitDetector per root transform, remembering
 * those detectors. Play then tells each remembered detector that the impact happened. It runs at
 * once when impactImmediately is set, otherwise later, so damage lands in Init and the impact
 * notice can follow afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MH.WeaponSystem
{
    public class Explosion : EndEffectBase
    {
        /// <summary>
        /// When set, bodies sharing a root with the directly hit target are left out of the blast.
        /// </summary>
        [SerializeField] private bool _ignoreSender;
        [SerializeField] private float _radius = 1f;
        [SerializeField] private float _damage = 1f;
        
        private List<HitDetector> hitDetectors = new List<HitDetector>();

        public override void Init(SimpleProjectile owner, HitDetector target, Vector3 position,
            bool impactImmediately)
        {
            base.Init(owner, target, position, impactImmediately);

            Collider[] overlapSphere = Physics.OverlapSphere(position, _radius);
            List<Transform> deadList = new List<Transform>();
            
            foreach (Collider col in overlapSphere)
            {
                HitDetector detector = col.GetComponent<HitDetector>();
                if (detector != null)
                {
                    // Only Body parts count, so limbs or armour inside the radius add no extra
                    // hits.
                    if(detector.BodyPart != BodyPartType.Body)
                        continue;
                    
                    if(_ignoreSender && target != null && target.Root == detector.Root)
                        continue;
                    
                    // deadList keeps one hit per root: a character with three Body colliders in
                    // range is damaged once, not three times.
                    if (!deadList.Contains(detector.Root))
                    {
                        deadList.Add(detector.Root);
                        hitDetectors.Add(detector);
                        detector.Hit(_damage, owner.Owner, owner);
                    }
                }
            }

            if (impactImmediately)
            {
                Play();
            }
        }

        public override void Play()
        {
            base.Play();

            foreach (HitDetector detector in hitDetectors)
            { 
                detector.ImpactHappened();
            }
        }
        
        private void OnDrawGizmos()
        {
            Gizmos.color = new Color(1f, .4f, .2f, .3f);
            Gizmos.DrawWireSphere(transform.position, _radius);
        }
    }
}
