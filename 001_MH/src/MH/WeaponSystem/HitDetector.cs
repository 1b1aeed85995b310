/*
 * Marks a collider as the hit zone of one body part and forwards damage to the DamageController
 * found through the nearest RagdollRef parent. Hit wraps the amount, the attacking dispatcher and
 * the projectile in DamageData, hands it on, then raises OnHit. ImpactHappened forwards a separate
 * impact notice to the same controller. Both the view bone and the controller are looked up on
 * first use and cached.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MH.WeaponSystem
{
    [RequireComponent(typeof(Collider))]
    public class HitDetector : MonoBehaviour
    {
        [SerializeField] private BodyPartType _bodyPart;
        [SerializeField] private string _pointName;
        [SerializeField] private Renderer _visualPart;
        private Transform _viewPart;

        private DamageController _damageController;
        
        /// <summary>
        /// Starts with an empty handler, so the Invoke in Hit needs no null check.
        /// </summary>
        public event Action<float> OnHit = f => {};

        public BodyPartType BodyPart
        {
            get => _bodyPart;
            set { _bodyPart = value; }
        }


        /// <summary>
        /// Set in Start to the top of the hierarchy and null until then; explosions compare it to
        /// tell characters apart.
        /// </summary>
        public Transform Root { get; private set; }
        public Transform ViewPart
        {
            get
            {
                // Unity's object test also treats a destroyed cached bone as missing, so it is
                // looked up again.
                if (_viewPart)
                {
                    return _viewPart;
                }

                var ragdoll = GetComponentInParent<RagdollRef>();
                return _viewPart = ragdoll.ViewBone(this.transform);
            }
        }

        public string PointName => _pointName;

        private IEnumerator CheckErrors()
        {
            yield return new WaitForSeconds(0.1f);
        }

        private void Start()
        {
            Root = transform.root;
            StopAllCoroutines();
            StartCoroutine(CheckErrors());
        }

        private DamageController DamageController
        {
            get
            {
                if (_damageController)
                {
                    return _damageController;
                }

                var ragdoll = GetComponentInParent<RagdollRef>();
                return _damageController = ragdoll.ViewRoot.GetComponent<DamageController>();
            }
        }

        public void Hit(float amount, WeaponDispatcher hitBy, IAmmoItem projectile)
        {
            // DamageType is always NotDefined here, and the controller receives the hit before
            // OnHit fires.
            DamageController.Hit(new DamageData(DamageController.gameObject, hitBy, projectile, this, amount, DamageType.NotDefined));
            OnHit.Invoke(amount);
        }

        public bool IsArmor()
        {
            return _bodyPart == BodyPartType.Armor;
        }

        public bool IsViscus()
        {
            return _bodyPart == BodyPartType.Heart || _bodyPart == BodyPartType.Lung || _bodyPart == BodyPartType.Brain;
        }

        public bool IsBody()
        {
            return _bodyPart == BodyPartType.Body;
        }

        public void ImpactHappened()
        {
            DamageController.ImpactHappened(this);
        }
    }
}
