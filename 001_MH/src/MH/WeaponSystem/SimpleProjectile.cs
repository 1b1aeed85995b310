/*
 * A pooled projectile that either flies toward a target point or lands on it at once.
 * OnPlacedInPool injects dependencies and preloads the end effect. OnSpawn shows the projectile,
 * and then InitFly or InstantHit sets up a temporary hit-point object parented to the target.
 * Update moves the projectile along until it reaches that point. OnTargetReached then places the
 * projectile at the hit, spawns the effect for the struck surface and schedules CleanUp, which
 * parks the projectile under its owner and hides it until the next spawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MH;
using MH.WeaponSystem;
using System;
using UnityDI;

namespace MH.WeaponSystem {
    public class SimpleProjectile : MonoBehaviour, IPoolableObject, IAmmoItem {
        /// <summary>
        /// Caps the extra particle simulation per frame at one 60 fps frame, about 0.0167 s.
        /// </summary>
        private const float MaxSimulateParticlesTime = 1.0f / 60.0f;

        [SerializeField]
        public float _impactPrediction;
        [SerializeField]
        private string _endEffectId;
        [SerializeField]
        public float _rotationSpeed;
        [SerializeField]
        public float _сollisionRadius;
        [SerializeField]
        public float _flyDelay;

        [SerializeField]
        public Transform _visualRoot;
        [SerializeField]
        public GameObject _trailEffectPrefab;

        [Dependency]
        private EndEffectDataHolder _endEffectDataHolder;
        [Dependency]
        private BulletTimeCutscene _bulletTimeCutscene;
        [Dependency]
        protected MissionLogic _missionLogic;

        private Collider HitPointCollider;
        protected Vector3 _startPos;
        protected float _speed;
        protected bool _initialized;

        private Transform _shootPoint;
        private bool _impactHappened;
        private int _shotId;
        private GameObject _trail;

        private MeshRenderer[] _renderers;
        private ParticleSystem[] _particles;
        /// <summary>
        /// The first particle system in the hierarchy; only this one is advanced during bullet
        /// time.
        /// </summary>
        private ParticleSystem _rootParticle;

        private EndEffectDescription _endEffectDescription;
        private GameObject _endEffectObject;
        /// <summary>
        /// Set only when an end effect is created at fire time; later impact playback calls Play on
        /// it.
        /// </summary>
        private EndEffectBase _endEffectAction;

        private Vector3 _defaultVisualScale;
        private float _trailTime;
        private float _startTimeStamp;

        public EDamageType DamageType { get; private set; }

        public GameObject GameObject {
            get { return gameObject; }
        }

        public WeaponDispatcher Owner { get; set; }
        public ProjectileHitPosition Target { get; private set; }
        public Transform HitPoint { get; private set; }

        public Transform Transform {
            get { return transform; }
        }

        public float CollisionRadius {
            get { return _сollisionRadius; }
        }

        public bool StopPooling { get; set; }

        private bool _isVisible;

        /// <summary>
        /// Maps an upgrade level to the mesh object shown for it; SetLevel switches between them.
        /// </summary>
        private Dictionary<int, GameObject> grades = new Dictionary<int, GameObject>();

        public bool IsReachedTarget {
            get;
            private set;
        }

        protected virtual void Awake() {
            if (_trailEffectPrefab != null) {
                _trail = Instantiate(_trailEffectPrefab) as GameObject;
                _trail.transform.SetParent(transform, false);
            }

            _renderers = GetComponentsInChildren<MeshRenderer>();
            _particles = GetComponentsInChildren<ParticleSystem>();
            _rootParticle = GetComponentInChildren<ParticleSystem>();

            if (_visualRoot != null) {
                _defaultVisualScale = _visualRoot.localScale;
            }

            // A mesh named like "upgrade-2" is stored under level 2, taken from the text after the
            // last dash. A non-numeric suffix makes int.Parse throw, and a repeated level keeps
            // the last mesh found.
            MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
            foreach (MeshFilter filter in filters) {
                string name = filter.name;
                if (name.StartsWith("upgrade")) {
                    int level = int.Parse(name.Substring(name.LastIndexOf('-') + 1));
                    grades[level] = filter.gameObject;
                }
            }

            // Everything starts silent; ShowFX turns emission on when a flight begins.
            foreach (ParticleSystem particle in _particles) {
                particle.Stop();
                particle.enableEmission = false;
            }
        }

        /// <summary>
        /// DoRotation waits one frame before reading HitPoint, so a target set in the frame the
        /// object starts is still used for facing.
        /// </summary>
        protected virtual void Start() {
            StartCoroutine(DoRotation());
        }

        /// <summary>
        /// Dependencies are injected here rather than in Awake, so this must run before InitFly,
        /// InstantHit or any impact, which all use the effect holder.
        /// </summary>
        public void OnPlacedInPool() {
            ContainerHolder.Container.BuildUp(this);
            _endEffectDataHolder.LoadEffect(_endEffectId);
        }

        private IEnumerator DoRotation() {
            yield return null;
            if (HitPoint != null) {
                transform.rotation = Quaternion.LookRotation(HitPoint.position - _startPos);
            }

            if (_visualRoot != null) {
                _visualRoot.localScale = _defaultVisualScale;
            }
        }

        protected virtual void Update() {
            // After InstantHit, _initialized is false, so movement stops but nothing else runs
            // either.
            if (!_initialized || HitPoint == null) {
                return;
            }

            if (!IsReachedTarget) {
                MoveToTarget();

                if (_visualRoot != null) {
                    _visualRoot.Rotate(0, 0, BulletTime.BulletTimeScale * Time.unscaledDeltaTime * _rotationSpeed);
                }
            }

            float bulletFXTimeScale = BulletTime.BulletFXTimeScale;
            // Particles follow Time.timeScale, so when the effect time scale differs, the root
            // system gets extra simulated time. For example, at timeScale 0.1 with a 0.02 s
            // unscaled frame and an effect scale of 1, t is 0.02 - 0.002 = 0.018, capped to about
            // 0.0167. The extra step only runs below a time scale of 0.25.
            if (_isVisible && bulletFXTimeScale != Time.timeScale && _rootParticle != null) {
                float t = Math.Min(bulletFXTimeScale * Time.unscaledDeltaTime - Time.deltaTime, MaxSimulateParticlesTime);
                if (t >= 0.000001f && Time.timeScale < 0.25f)
                {
                    _rootParticle.Simulate(t, true, false);
                }
                _rootParticle.Play(true);
            }
        }

        protected virtual void OnDestroy() {
            // HitPoint is parented to the target, not to this projectile, so it would outlive it
            // otherwise.
            if (HitPoint != null) {
                Destroy(HitPoint.gameObject);
            }
        }

        public void StopEndEffect() {
            if (_endEffectObject) {
                var particles = _endEffectObject.GetComponentsInChildHierarchy<ParticleSystem>();
                foreach (var particle in particles) {
                    // Only emission stops, so particles already emitted finish their lifetime.
                    particle.enableEmission = false;
                }
            }
        }

        public void SetLevel(int level) {
            // An unknown level leaves every grade mesh hidden.
            foreach (var grade in grades.Values) {
                grade.SetActive(false);
            }

            if (grades.ContainsKey(level)) {
                grades[level].SetActive(true);
            }
        }

        protected virtual void MoveToTarget() {
            // Until _flyDelay seconds of unscaled time pass since InitFly, the projectile stays
            // pinned to the muzzle.
            if (Time.unscaledTime - _startTimeStamp < _flyDelay) {
                transform.position = _shootPoint.position;
                return;
            }

            // Bullet time blends the speed from 400 to the given speed; with a scale of 0.5 and a
            // speed of 200, it moves at 300 units per second of bullet time.
            float speed = Mathf.Lerp(400f, _speed, BulletTime.BulletTimeScale);
            float move = BulletTime.BulletDeltaTime * speed;
            // HitPoint is parented to the victim, so a moving target is still chased.
            transform.position = Vector3.MoveTowards(transform.position, HitPoint.position, move);

            var distance = (transform.position - HitPoint.position).magnitude;
            // With prediction on, a living victim is told of the impact as soon as the projectile
            // comes within that distance, before it arrives. _impactHappened stops the report from
            // repeating.
            if (Target.Victim != null && _impactPrediction > 0 && !_impactHappened && distance <= _impactPrediction) {
                IsReachedTarget = true;
                OnTargetReached();
                Target.ImpactHappend();
                _impactHappened = true;
            }

            // Without prediction, the hit counts only when the projectile is exactly on the point.
            // NotifyImpact skips the report if the victim has already signalled an impact.
            if (!IsReachedTarget && Mathf.Approximately(distance, 0f)) {
                IsReachedTarget = true;
                OnTargetReached();
                NotifyImpact();
            }
        }

        public virtual void InitFly(float projectileSpeed, Transform shootPoint, ProjectileHitPosition target) {
            // A separate object holds the hit point so it can be parented to the target and follow
            // it.
            HitPoint = new GameObject("TemporaryHitPosition").transform;
            _shootPoint = shootPoint;
            _startPos = transform.position;
            Target = target;

            if (Target.Victim != null) {
                // The victim must have a DamageController. When it reports an impact, this
                // projectile skips its own report.
                int shotId = _shotId;
                Target.Victim.GetComponent<DamageController>().OnImpact += (b) => {
                    if (shotId == _shotId) {
                        _impactHappened = true;
                    }
                };
            }

            // The parent is the owner when there is one, else the hitbox; with neither, the point
            // stays in world space.
            HitPoint.parent = (target.VictimOwner != null) ? target.VictimOwner.transform : target.Hitbox;
            HitPoint.position = target.ResultingPosition;
            HitPointCollider = (target.Hitbox != null) ? target.Hitbox.collider : null;
            _speed = projectileSpeed;
            _initialized = true;
            StartCoroutine(ShowFX());

            if (_visualRoot != null) {
                _visualRoot.transform.localScale = Vector3.one;
            }

            _endEffectDescription = _endEffectDataHolder.GetEndEffect(_endEffectId, Target.Material);
            // Some effects are created at fire time using the hitbox's material.
            // InstantiateEndEffect later reuses this object instead of creating another.
            if (_endEffectDescription != null && _endEffectDescription.NeedEarlyInit) {
                _endEffectObject = _endEffectDescription.Instantiate(target.EndEffectParent, target.EndEffectPoint);
                _endEffectAction = _endEffectObject.GetComponent<EndEffectBase>();
                if (_endEffectAction != null) {
                    _endEffectAction.Init(this, Target.HitDetector, Target.ResultingPosition, false);
                }
            }
            // Stamped last, so the fly delay counts from the end of setup.
            _startTimeStamp = Time.unscaledTime;
        }

        public virtual void InstantHit(ProjectileHitPosition target) {
            HitPoint = new GameObject("TemporaryHitPosition").transform;
            _startPos = transform.position;

            HitPoint.parent = (target.VictimOwner != null) ? target.VictimOwner.transform : target.Hitbox;
            HitPoint.position = target.ResultingPosition;
            HitPointCollider = (target.Hitbox != null) ? target.Hitbox.collider : null;
            Target = target;

            // The impact is reported before OnTargetReached. InstantiateEndEffect inside
            // OnTargetReached may call CleanUp at once when no effect matches.
            transform.position = HitPoint.position;

            NotifyImpact();
            OnTargetReached();
            IsReachedTarget = true;
            // Movement is switched off because the projectile is already at the target.
            _initialized = false;
            _startTimeStamp = Time.unscaledTime;
        }

        private void NotifyImpact() {
            if (Target.Victim != null && !_impactHappened) {
                Target.ImpactHappend();
            }
        }

        protected virtual void OnTargetReached() {
            // CleanUp runs 5 s of scaled game time later unless OnDespawn cancels it first.
            Invoke("CleanUp", 5);

            if (_visualRoot != null) {
                _visualRoot.localScale = _defaultVisualScale;
            }

            // Parenting to the hit point's parent keeps the projectile stuck to the target as it
            // moves.
            transform.parent = HitPoint.parent;
            transform.position = HitPoint.position;
            transform.rotation = Quaternion.LookRotation(HitPoint.position - _startPos);

            if (_trail != null) {
                _trail.SetActive(false);
            }

            // The hitbox collider is preferred; otherwise the collider on the hit point's parent
            // is used.
            if (HitPointCollider != null) {
                InstantiateEndEffect(HitPointCollider);
            }
            else if (HitPoint != null && HitPoint.parent != null) {
                InstantiateEndEffect(HitPoint.parent.collider);
            }
        }

        private void InstantiateEndEffect(Collider targetCollider) {
            if (targetCollider == null) {
                Debug.LogError("Can't find collider on projectile's target");
                return;
            }

            // The effect is chosen by id and the struck collider's physic material.
            _endEffectDescription = _endEffectDataHolder.GetEndEffect(_endEffectId, targetCollider.sharedMaterial);
            if (_endEffectDescription != null) {
                if (_endEffectObject == null) {
                    _endEffectObject = _endEffectDescription.Instantiate(Target.EndEffectParent, Target.EndEffectPoint);
                }

                // Some effects replace the projectile visually, so the projectile is hidden while
                // the effect plays.
                if (_endEffectDescription.HideRoot) {
                    Hide();
                }

                _endEffectDescription.Play();

                if (_endEffectAction != null) {
                    _endEffectAction.Play();
                }
            }
            else {
                // With no effect for this surface, the projectile returns to the pool at once
                // instead of waiting for the scheduled CleanUp.
                CleanUp();
            }
        }

        /// <summary>
        /// Systems start without emission, and emission turns on only after the frame ends.
        /// Particles are then emitted once the flight has been set up.
        /// </summary>
        private IEnumerator ShowFX() {
            foreach (ParticleSystem particle in _particles) {
                particle.Play(false);
            }

            yield return new WaitForEndOfFrame();

            foreach (ParticleSystem particle in _particles) {
                particle.enableEmission = true;
                particle.Stop(false);
                particle.Play(false);
            }
        }

        private void CleanUp() {
            // With StopPooling set, the projectile keeps its position and visuals after the hit.
            if (StopPooling) {
                return;
            }

            if (Owner != null) {
                // Parks the projectile 10 units below its owner with its local transform reset,
                // ready for reuse.
                transform.parent = Owner.transform;
                transform.localPosition = Vector3.down * 10;
                transform.localRotation = Quaternion.identity;
                transform.localScale = Vector3.one;
            }

            if (HitPoint != null) {
                Destroy(HitPoint.gameObject);
            }

            if (_endEffectObject != null) {
                Destroy(_endEffectObject);
            }

            Hide();
            // Disabling the component stops Update until OnSpawn enables it again.
            this.enabled = false;
            _isVisible = false;
        }

        public virtual void OnSpawn() {
            this.enabled = true;
            // The flags are reset here so a reused projectile does not keep the last shot's hit
            // state.
            _initialized = true;
            _impactHappened = false;
            _shotId++;
            IsReachedTarget = false;

            if (_trail != null) {
                _trail.SetActive(true);
            }

            Show();
        }

        public virtual void OnDespawn() {
            this.enabled = false;
            if (_trail != null) {
                _trail.SetActive(false);
            }

            // Cancels the pending timed CleanUp so it cannot fire after the projectile is reused.
            CancelInvoke("CleanUp");
            CleanUp();
        }

        private void Show() {
            // _isVisible gates the bullet-time particle catch-up in Update.
            _isVisible = true;
            gameObject.SetActive(true);
            foreach (MeshRenderer renderer in _renderers) {
                renderer.enabled = true;
            }
        }

        private void Hide() {
            _isVisible = false;
            // Deactivating the object also stops its coroutines.
            gameObject.SetActive(false);
            foreach (MeshRenderer renderer in _renderers) {
                renderer.enabled = false;
            }

            foreach (ParticleSystem particle in _particles) {
                particle.enableEmission = false;
                particle.Stop(false);
            }
        }

        private void OnDrawGizmosSelected() {
            Gizmos.color = new Color(0, 1, 0, 0.25f);
            // Shows the collision radius in the editor as a translucent green sphere.
            Gizmos.DrawWireSphere(transform.position, _сollisionRadius);
        }
    }
}
