/*
 * Runs the slow-motion kill cutscene: when the mission-completing shot is fired, it slows world
 * and projectile time, follows the projectile with a spawned camera, then follows the target's
 * ragdoll before handing control back. OnMissionCompleted picks between a short skip delay and the
 * full CutScene coroutine. CutScene goes through three stages on real time: following the
 * projectile until the camera nears the target, easing settings until the projectile lands, and a
 * ragdoll follow while time returns to normal. The timestamp and flag fields link these stages
 * across frames. BulletTime's static scales are the state shared with the rest of the game.
 */
using System;
using System.Collections;
using System.Linq;
using MH.AI;
using MH.WeaponSystem;
using UnityDI;
using UnityEngine;
using Vectrosity;

namespace MH
{
    public class BulletTimeCutscene : MonoBehaviour
    {
        public const float ProjectileSlowMoSpeed = 400;
        /// <summary>
        /// Values eased toward once the camera stops: projectile time rises to 0.5 and the field of
        /// view moves to 55. World time rises to 0.15 only after the projectile reaches the target.
        /// </summary>
        const float WorldTimescaleAfterReachTarget = 0.15f;
        const float BulletTimescaleAfterReachTarget = 0.5f;
        const float FovAfterReachTarget = 55;

        /// <summary>
        /// The camera stops closing in once it is within this distance plus the target's half-size
        /// (at least MinTargetSize) plus how far the target will fly back.
        /// </summary>
        const float MinDistanceToStopCamera = 24; // distance to bounty
        const float MinTargetSize = 3;
        
        /// <summary>
        /// Fade durations are in real seconds, because every timestamp comes from
        /// Time.realtimeSinceStartup and is not affected by the slowed timescales.
        /// </summary>
        const float CameraStoppingFadeTime = 0.5f;
        const float ProjectileHitFadeTime = 0.5f;
        const float MonsterHittedFadeTime = 1f;
        const float MonsterFlyTime = 0.8f;
        const float PlayerBehindTime = 1f;
        
        const float CameraInitialFollowDamping = 10;
        const float PositionDampingAfterCameraStop = 6;
        const float PositionDampingAfterDeath = 3;

        const float PauseBeforeReturnControl = 4f;

        const float TimeToUnfreeze = 0.5f;

        /// <summary>
        /// Starting scales for the whole cutscene: the world at 1% speed and the projectile at
        /// 0.5%.
        /// </summary>
        const float WorldTimescale = 0.01f;
        const float BulletTimescale = 0.005f;
        
        [SerializeField] GameObject _screenEffectPrefab;
        /// <summary>
        /// Each curve is evaluated by real seconds since the follow loop began, not by a normalized
        /// 0–1 time.
        /// </summary>
        [SerializeField] AnimationCurve _bulletTimescaleCurve;
        [SerializeField] AnimationCurve _positionDampingCurve;
        [SerializeField] AnimationCurve _rotationDampingCurve;
        [SerializeField] AnimationCurve _followPosition1To2Curve;
        [SerializeField] AnimationCurve _outroGlobalTimescaleCurve;

        [SerializeField] Vector3 _offsetStart = new Vector3(-5f, 1f, -1f);
        [SerializeField] Vector3 _offsetStartFollow1 = new Vector3(-1f, 1f, -5f);
        [SerializeField] Vector3 _offsetStartFollow2 = new Vector3(-1f, 1f, -5f);
        [SerializeField] Vector3 _offsetAfterHit = new Vector3(0, 2, 0);

        [SerializeField] Camera _cutsceneCameraPrefab;
        [SerializeField] GameObject _blowEffectPrefab;
 
        [Dependency] GameController _gameController;
        [Dependency] CameraStack _cameraStack;
        [Dependency] IngameHUD _hud;
        [Dependency] VisibilityLayerSwitcher _layerSwitcher;
        [Dependency] WeaponDispatcher _weaponDispatcher;
        [Dependency] Camera _mainCamera;
        
        private Camera _cutsceneCamera;
        private GameObject _screenEffect;
        private GameObject _blowEffect;

        /// <summary>
        /// These timestamps and flags carry stage progress from one frame of the CutScene loop to
        /// the next.
        /// </summary>
        private float _bulletHitTimestamp;
        private float _cameraStoppingTimestamp;
        private float _projectileReachedTimestamp;
        private bool _cameraReachedTarget;
        private bool _projectileReachedTarget;

        private float _initialFov;
        
        public Action OnSceneStarted = () => {};        
        public Action OnTargetDeath = () => {};        
        public Action OnSceneFinished = () => {};        

        public GameObject Target { get; private set; }

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            _gameController.OnMissionCompleted += OnMissionCompleted;
        }

        void OnDestroy()
        {
            if (_gameController != null)
            {
                _gameController.OnMissionCompleted -= OnMissionCompleted;
            }
        }

        /// <summary>
        /// A target that has a SplineAgent, or whose MonsterAttack is attacking, gets no cinematic.
        /// OnSceneFinished still fires after a delay, so listeners always get the finish call.
        /// </summary>
        void OnMissionCompleted(DamageData damage)
        {
            SplineAgent agent = damage.Target.GetComponent<SplineAgent>();
            MonsterAttack attack = damage.Target.GetComponentInChildren<MonsterAttack>();
            if (agent != null || attack.Attacking)
            {
                StartCoroutine(SkipCutscene());
            }
            else
            {
                StartCoroutine(CutScene(damage));
            }
        }

        IEnumerator SkipCutscene()
        {
            // This wait uses WaitForSeconds, unlike the real-time waits in CutScene.
            yield return new WaitForSeconds(3);
            OnSceneFinished();
        }

        IEnumerator CutScene(DamageData damage)
        {
            //Show player body in cutscene
            _layerSwitcher.SetLayerVisibility(true,
                VisibilityLayer.Player,
                VisibilityLayer.Weapon);

            SetHudEnabled(false);

            Target = damage.Target;
            // Full detail is forced for close-ups. ForceLOD(-1) at the end brings back automatic
            // LOD selection.
            Target.GetComponentInChildren<LODGroup>().ForceLOD(0);

            _screenEffect = (GameObject)GameObject.Instantiate(_screenEffectPrefab);

            // IsCutSceneStarted and the scales are set before OnSceneStarted, so listeners already
            // see slow motion when they run.
            BulletTime.CSGlobalTimeScale = WorldTimescale;
            BulletTime.BulletTimeScale = BulletTimescale;
            BulletTime.IsCutSceneStarted = true;

            OnSceneStarted();
            
            // The projectile's hit point may not exist yet. Polling each frame makes sure the aim
            // direction below can be computed.
            while (damage.Projectile.HitPoint == null)
            {
                yield return new WaitForEndOfFrame();
            }
            
            var shootPoint = _weaponDispatcher.ActiveWeapon.ShootPoint;
            var direct = (damage.Projectile.HitPoint.position - shootPoint.position).normalized;
            // The projectile is turned to face the hit point from the weapon's shoot point, so the
            // camera offsets below follow the shot's direction.
            var rotation = Quaternion.LookRotation(direct);
            
            damage.Projectile.Transform.rotation = rotation;

            // The projectile is kept out of the pool so the camera and effect can keep referring
            // to its transform.
            damage.Projectile.GameObject.GetComponent<SimpleProjectile>().StopPooling = true;

            _cutsceneCamera = (Camera)GameObject.Instantiate(_cutsceneCameraPrefab);
            // The offset is in the shot's frame. (-5, 1, -1) puts the camera 5 units to the left,
            // 1 up and 1 behind the projectile.
            _cutsceneCamera.transform.position = damage.Projectile.Transform.position + rotation * _offsetStart;
            _cutsceneCamera.transform.LookAt(damage.Projectile.Transform);
            
            _blowEffect = GameObject.Instantiate(_blowEffectPrefab) as GameObject;
            // The first SetParent puts the effect at the projectile's pose. The second moves it
            // under the camera but keeps that world pose.
            _blowEffect.transform.SetParent(damage.Projectile.Transform, false);
            _blowEffect.transform.SetParent(_cutsceneCamera.transform, true);

            _blowEffect.GetComponent<SpeedCamera>().target = damage.Projectile.Transform;

            //Cache follow target to be able to change it
            FollowTarget follow = _cutsceneCamera.GetComponent<FollowTarget>();
            follow.LookTarget = new Transform[] { damage.Projectile.Transform };
            follow.PositionTarget = damage.Projectile.Transform;
            follow.PositionDamping = CameraInitialFollowDamping;
            
            follow.Offset = _offsetStartFollow1; //Component settings overriden in _cutscneCamera
            // The camera's starting field of view is kept so the post-stop zoom can lerp from it.
            _initialFov = follow.camera.fieldOfView;

            _cameraStack.Push(_cutsceneCamera);

            _mainCamera.gameObject.SetActive(false);
            
            float normalizedTimeFromStopToFade = 0;
            float normalizedTimeFromStopToHit = 0;
            float normalizedTimeFromProjectileReached = 0;

            float crossfadeDistance = 100;
            Vector3 crossfadeOffsetStart = Vector3.zero;

            var targetSize = damage.Target.GetComponentInChildren<SkinnedMeshRenderer>().bounds.size;
            float targetMaxSize = Mathf.Max(targetSize.x, targetSize.y, targetSize.z) / 2;
            Vector3 targetSpeed = GetMonsterSpeed(damage.Target);
            // Only motion toward the shooter counts. Example: speed 5 heading straight at the
            // camera gives a dot of -1, which clamps to 1, so 5 * 0.8 = 4 units. A target moving
            // away clamps to 0.
            float targetFlyDistance = Mathf.Clamp01(Vector3.Dot(targetSpeed.normalized, direct.normalized) * -1) * targetSpeed.magnitude * MonsterFlyTime;

            // Example: bounds of 4×2×8 give a half-size of 4, and with a fly distance of 4 the
            // total is 24 + 4 + 4 = 32.
            float needDistanceToTarget = MinDistanceToStopCamera + Math.Max(targetMaxSize, MinTargetSize) + targetFlyDistance;

            var startTime = Time.realtimeSinceStartup;
            // Both stop-based times advance only after the camera stops, and the third only after
            // the projectile arrives. The loop therefore ends at least 1 s after the projectile
            // reaches the target.
            while (normalizedTimeFromStopToFade < 1 || normalizedTimeFromStopToHit < 1 || normalizedTimeFromProjectileReached < 1) 
            {
                yield return new WaitForEndOfFrame();

                var time = Time.realtimeSinceStartup - startTime;

                // The curve values are the defaults for each frame. Once the camera has stopped,
                // the block below overrides damping, the bullet timescale and the offset.
                BulletTime.BulletTimeScale = _bulletTimescaleCurve.Evaluate(time);
                
                follow.PositionDamping = _positionDampingCurve.Evaluate(time);
                follow.LookDamping = _rotationDampingCurve.Evaluate(time);
                
                follow.Offset = Vector3.Lerp(_offsetStartFollow1, _offsetStartFollow2, _followPosition1To2Curve.Evaluate(time));
                
                var camToMonsterDistance = Vector3.Distance(_cutsceneCamera.transform.position, damage.Target.transform.position);
                // This runs only once. It records the remaining distance from projectile to
                // target, which is used as the denominator of the offset crossfade.
                if (!_cameraReachedTarget && camToMonsterDistance < needDistanceToTarget)
                {
                    _cameraStoppingTimestamp = Time.realtimeSinceStartup;
                    _cameraReachedTarget = true;
                    
                    crossfadeDistance = Vector3.Distance(damage.Target.transform.position, damage.Projectile.Transform.position);
                    crossfadeOffsetStart = follow.Offset;
                }
                // Arrival is recorded only after the camera has stopped, so the order of stages is
                // fixed.
                if (_cameraReachedTarget && !_projectileReachedTarget && damage.Projectile.IsReachedTarget)
                {
                    _projectileReachedTimestamp = Time.realtimeSinceStartup;
                    _projectileReachedTarget = true;
                }

                if (_cameraReachedTarget)
                {
                    var timeFromCameraStop = Time.realtimeSinceStartup - _cameraStoppingTimestamp;
                    normalizedTimeFromStopToFade = timeFromCameraStop/CameraStoppingFadeTime;

                    follow.PositionDamping = Mathf.Lerp(CameraInitialFollowDamping, PositionDampingAfterCameraStop, normalizedTimeFromStopToFade);

                    follow.camera.fieldOfView = Mathf.Lerp(_initialFov, FovAfterReachTarget, normalizedTimeFromStopToFade);
                    
                    normalizedTimeFromStopToHit = timeFromCameraStop/ProjectileHitFadeTime;
                    // This lerps from the current scale, so the scale keeps moving toward 0.5 and
                    // reaches it once the normalized time passes 1.
                    BulletTime.BulletTimeScale = Mathf.Lerp(BulletTime.BulletTimeScale, BulletTimescaleAfterReachTarget, normalizedTimeFromStopToHit);

                    var distance = Vector3.Distance(damage.Target.transform.position, damage.Projectile.Transform.position);
                    var normalizedDistance = distance / crossfadeDistance;
                    // When the camera stops, the distance ratio is about 1 and the offset stays
                    // where it was. As the projectile closes in, the ratio falls toward 0 and the
                    // offset moves to _offsetAfterHit. Lerp clamps ratios above 1.
                    follow.Offset = Vector3.Lerp(_offsetAfterHit, crossfadeOffsetStart, normalizedDistance);
                }

                if (_projectileReachedTarget)
                {
                    var timeFromProjectileReached = Time.realtimeSinceStartup - _projectileReachedTimestamp;
                    normalizedTimeFromProjectileReached = timeFromProjectileReached/MonsterHittedFadeTime;
                    // World time climbs from 0.01 to 0.15 over one real second after the hit.
                    // Example: at 0.5 s it is 0.08.
                    BulletTime.CSGlobalTimeScale = Mathf.Lerp(WorldTimescale, WorldTimescaleAfterReachTarget, normalizedTimeFromProjectileReached);

                    if (_blowEffect != null)
                    {
                        Destroy(_blowEffect);
                    }
                }
            }
            OnTargetDeath();
            _layerSwitcher.SetLayerVisibility(false,
                VisibilityLayer.Player,
                VisibilityLayer.Weapon);

            var ragdoll = damage.Target.GetComponent<RagdollControl>();
            // From here the camera frames the ragdoll's head and pelvis instead of the projectile.
            follow.LookTarget = new[] { ragdoll.Head, ragdoll.Pelvis };
            follow.PositionTarget = damage.Target.transform;
            follow.PositionDamping = PositionDampingAfterDeath;
            // A world-space offset equal to the camera's current displacement keeps the camera
            // from jumping. _offsetAfterHit, turned into the camera's axes, adds a slight lift.
            follow.Offset = follow.transform.position - damage.Target.transform.position + follow.transform.TransformDirection(_offsetAfterHit);
            follow.UseWorldSpaceOffset = true;

            _bulletHitTimestamp = Time.realtimeSinceStartup;

            var timeFromHit = 0f;
            while(timeFromHit < TimeToUnfreeze)
            {
                yield return new WaitForEndOfFrame();

                timeFromHit = Time.realtimeSinceStartup - _bulletHitTimestamp;
                var normalizedTimeFromHit = timeFromHit/TimeToUnfreeze;

                // World time returns to normal over half a real second. Example: 0.25 s in gives
                // 0.575.
                BulletTime.CSGlobalTimeScale = Mathf.Lerp(WorldTimescaleAfterReachTarget, 1, normalizedTimeFromHit);
            }
            
            yield return new WaitForSeconds(PauseBeforeReturnControl);

            // Teardown runs before OnSceneFinished, so listeners see the cutscene camera already
            // popped and normal time restored. IsCutSceneStarted clears only after they run.
            _cameraStack.Pop();

            Target.GetComponentInChildren<LODGroup>().ForceLOD(-1);

            BulletTime.CSGlobalTimeScale = 1;

            Destroy(_screenEffect);
            Destroy(follow);
            

            OnSceneFinished();

            BulletTime.IsCutSceneStarted = false;
        }

        void SetHudEnabled(bool state)
        {
            _hud.SetHudEnabled(state);
        }

        /// <summary>
        /// Tries the enabled NavMeshAgent's desired velocity first, then the ragdoll pelvis
        /// rigidbody's velocity. The last fallback is the unit forward vector, which counts as
        /// speed 1 in the fly-distance formula.
        /// </summary>
        Vector3 GetMonsterSpeed(GameObject go)
        {
            NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
            if (agent != null && agent.enabled)
            {
                return agent.desiredVelocity;
            }

            var ragdoll = go.GetComponent<RagdollControl>();
            if (ragdoll != null)
            {
                var rigidbodies = ragdoll.Pelvis;
                if (rigidbodies != null && rigidbodies.GetComponent<Rigidbody>() != null)
                {
                    return rigidbodies.rigidbody.velocity;
                }
            }
            return go.transform.forward;
        }

    }
}
