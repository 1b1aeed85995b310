/*
 * Runs a clip-fed ranged weapon from setup to teardown: Awake injects dependencies, Start links
 * the clip and mission events and matches animation speeds to the fire rate, and Show/Hide add and
 * remove the FSMMediator reload and aim callbacks. A shot request checks ammo, then Shoot hands
 * off to LateShoot, which waits one physics step, spends one round, spawns Preset.ProjectilesNum
 * pooled projectiles and resolves each through ShootTarget. ShootTarget casts from the main camera
 * and damages the best body part of the first creature it meets, stopping at armour. A cooldown
 * coroutine holds FSMMediator.IsCoolDown for one fire period, and Update re-arms automatic fire
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MH.WeaponSystem
{
    using MecanimEventSystem;
    using Elravan.Resources;
    using Evtedor;
    using Evtedor.SharedLogic;
    using UnityDI;
    using UnityEngine;

    [RequireComponent(typeof(WeaponClip))]
    public class ProjectileWeapon : WeaponBase
    {
        /// <summary>
        /// Filled by ContainerHolder.Container.BuildUp in Awake, so these are unset before then.
        /// </summary>
        [Dependency]
        private PoolManager _poolManager;
        [Dependency]
        private BulletTimeCutscene _bulletTimeCutscene;
        [Dependency]
        private RagdollManager _ragdollManager;

        /// <summary>
        /// When set outside the Location game state, Awake loads and mounts the projectile model,
        /// and OnDestroy unloads its bundle if it differs from the weapon's bundle.
        /// </summary>
        [SerializeField]
        private bool _mountProjectileInShop;

        private WeaponClip _clip;

        /// <summary>
        /// MakeProjectile spawns pooled projectiles under this name. Awake assigns it only in the
        /// shop-mount case.
        /// </summary>
        public string ProjectileName { get; set; }
        public WeaponClip Clip { get { return _clip; } }
        /// <summary>
        /// MakeReload resets this to zero.
        /// </summary>
        public float CurrentReloadTime { get; private set; }
        public bool IsReloading { get; private set; }

        /// <summary>
        /// Starting with empty handlers lets these events be invoked without null checks.
        /// </summary>
        public event System.Action<bool> OnToggleScope = b => { };
        public event System.Action<bool> OnToggleIronSight = b => { };

        protected override void Awake()
        {
            base.Awake();
            
            // Must run before any [Dependency] field is used, including _poolManager in
            // MakeProjectile.
            ContainerHolder.Container.BuildUp(this);

            _clip = GetComponent<WeaponClip>();

            _sharedLogic = ContainerHolder.Container.Resolve<Evtedor.SharedLogic.ISharedLogic>();

            if (_mountProjectileInShop
                && GameStateManager.GameState != GameState.Location)
            {
                ProjectileName = _sharedLogic.Defs.weapons[Id].projectileId;

                ResourceStorage.Instance.TryGet<GameObject>(ProjectileName, OnProjectileLoaded);
            }
        }

        protected override void Start()
        {
            base.Start();

            // An empty clip asks the FSM for a reload instead of reloading directly.
            _clip.OnClipEmpty += RequestReload;
            _clip.Init(Preset.MaxAmmo);

            _missionLogic.OnMissionStateChanged += OnMissionStateChanged;

            var speedManager = GetComponent<MesSpeedManager>();

            CalculateFireRate(speedManager);

            // If the mission was already in progress before this subscription, no change event
            // will come, so the handler is called by hand.
            if (_missionLogic.State == MissionState.InProgress)
            {
                OnMissionStateChanged(_missionLogic.State);
            }
        }

        private void OnMissionStateChanged(MissionState state)
        {
            if (state == MissionState.InProgress)
            {
                // IdleUnholstered state has higher priority.
                // So we need to wait for it
                StartCoroutine(LateUnholster());
            }
        }

        private IEnumerator LateUnholster()
        {
            // Skipping one frame lets the higher-priority state be entered before
            // FSMMediator.Show.
            yield return null;

            FSMMediator.Show();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (_missionLogic)
            {
                _missionLogic.OnMissionStateChanged -= OnMissionStateChanged;
            }

            if (_clip != null)
            {
                _clip.OnClipEmpty -= RequestReload;
            }

            // Show adds these handlers. Removing them here covers destruction without a Hide, and
            // removing a handler that was never added does nothing.
            if (FSMMediator != null)
            {
                FSMMediator.OnReloadStart -= ReloadStart;
                FSMMediator.OnReloadEnd -= ReloadEnd;
                FSMMediator.OnChangeAim -= SetScopeMode;
                FSMMediator.OnStartAiming -= OnStartAimTransition;
                FSMMediator.OnForceLockFireUI -= OnForseLockFireUI;
            }

            var weaponDef = _sharedLogic.Defs.weapons[Id];
            string weaponDefResName = weaponDef.bundleName;

            // The (object) cast makes this a plain reference check on the instance.
            if ((object)ResourceStorage.Instance != null &&
                ResourceStorage.Instance.IsInited())
            {
                if (ResourceStorage.Instance.IsLocal(weaponDefResName))
                {
                    UnloadLocal();
                }
                else
                {
                    string bundle = ResourceStorage.Instance.GetBundleByResourceName(weaponDefResName);

                    if (!string.IsNullOrEmpty(bundle))
                    {  
                        UnloadRemote();
                        ResourceStorage.Instance.UnLoadBundle(bundle, false);
                    }

                    // The projectile bundle is unloaded separately only when it differs from the
                    // weapon's own bundle, so one bundle is never unloaded twice.
                    if (_mountProjectileInShop
                        && GameStateManager.GameState != GameState.Location)
                    {
                         string projectileBundle = ResourceStorage.Instance.GetBundleByResourceName(weaponDef.projectileId);

                        if (projectileBundle != bundle
                            && !string.IsNullOrEmpty(projectileBundle))
                        {
                            ResourceStorage.Instance.UnLoadBundle(projectileBundle, false);
                        }
                    }
                }
            }
        }

        private void OnProjectileLoaded(GameObject projectile)
        {
            Constructor.MountProjectile(projectile);
        }

        public override void Show()
        {
            FSMMediator.OnReloadStart += ReloadStart;
            FSMMediator.OnReloadEnd += ReloadEnd;
            FSMMediator.OnChangeAim += SetScopeMode;
            FSMMediator.OnForceLockFireUI += OnForseLockFireUI;
            FSMMediator.OnStartAiming += OnStartAimTransition;

            base.Show();
        }

        public override void Hide()
        {
            FSMMediator.OnReloadStart -= ReloadStart;
            FSMMediator.OnReloadEnd -= ReloadEnd;
            FSMMediator.OnChangeAim -= SetScopeMode;
            FSMMediator.OnForceLockFireUI -= OnForseLockFireUI;
            FSMMediator.OnStartAiming -= OnStartAimTransition;

            base.Hide();
        }

        /// <summary>
        /// Pushes clip and preset state into the FSM before the base binding runs.
        /// </summary>
        public override void BindFSM()
        {
            FSMMediator.UpdateAmmo(Clip.AmmoCurrent);
            FSMMediator.EnableBlindShoot(Preset.CanBlindShoot);
            FSMMediator.SetFastReload(Preset.IsFastReload);
            FSMMediator.IsQueueAnimated = Animation.IsQueueAnimated;
            base.BindFSM();
        }

        public override void ResetState()
        {   
            // ReloadEnd refills the clip through MakeReload, so a reset always leaves a full clip
            // and clears IsReloading.
            ReloadEnd();
            SetScopeMode(false);
            
            base.ResetState();
        }

        public void RequestReload()
        {
            // A full clip, for example 5 of 5, raises no reload request.
            if (Clip.AmmoCurrent < Clip.AmmoMax)
            {
                FSMMediator.Reload();
            }
        }

        /// <summary>
        /// The base weapon always lets the FSM leave reload. WeaponAnimatedClip blocks it while its
        /// clip is still rotating.
        /// </summary>
        public virtual bool CanExitReload()
        {
            return true;
        }

        private void ReloadStart()
        {
            IsReloading = true;

            // Starting a reload always drops out of scope first.
            SetScopeMode(false);
        }

        private void ReloadEnd()
        {
            IsReloading = false;

            // The clip is refilled when the FSM reports the end of the reload, not when it starts.
            MakeReload();
        }

        private void MakeReload()
        {
            Clip.Reload();
            CurrentReloadTime = 0.0f;

            FSMMediator.UpdateAmmo(Clip.AmmoCurrent);
        }

        private void OnStartAimTransition()
        {
            // Iron-sight weapons turn on their overlay through the event. Scoped weapons hand
            // aiming to the camera controller.
            if (Preset.IsIronSight)
            {
                OnToggleIronSight(true);
            }
            else
            {
                FindObjectOfType<WeaponCameraController>().OnAimRequest();
            }
        }

        private void OnForseLockFireUI(bool isOn)
        {
            Preset.LockFireButton = isOn;
        }

        public void SetScopeMode(bool isOn)
        {
            // For iron sights this method only turns the sight off. Turning it on comes from
            // OnStartAimTransition.
            if (Preset.IsIronSight)
            {
                if (!isOn)
                {
                    OnToggleIronSight(false);
                }
            }
            else
            {
                OnToggleScope(isOn);
                // Player and weapon layers are hidden while the scope is on, because the flag is
                // inverted.
                VisibilitySwitcher.SetLayerVisibility(!isOn, VisibilityLayer.Player,
                                                                VisibilityLayer.Weapon);
            }
        }

        /// <summary>
        /// Each multiplier is RateOfFire times the total clip length of one firing cycle, so the
        /// cycle plays in 1/RateOfFire seconds. Example: RateOfFire 2 with a 1.0 s shoot clip gives
        /// 2, so the shot plays in 0.5 s.
        /// </summary>
        protected virtual void CalculateFireRate(MesSpeedManager speedManager)
        {
            var shootClip = Animation.GetClipByName("shoot");
            // Without a shoot clip no speeds change at all, the reload speed included.
            if (shootClip == null)
            {
                Debug.LogError("Can't find shoot animation");
                return;
            }

            if (Animation.IsQueueAnimated)
            {
                var queueStartClip = Animation.GetClipByName("shoot_queue_start");
                var queueEndClip = Animation.GetClipByName("shoot_queue_end");

                // In a queue, start and end clips together form one cycle. Example: RateOfFire 1.5
                // with 0.3 s and 0.5 s clips gives 1.2.
                var speedMul = Preset.RateOfFire * (queueStartClip.length + queueEndClip.length);

                speedManager.OverrideSpeed("ShotQueueStart", speedMul);
                speedManager.OverrideSpeed("ShotQueueLoop", speedMul);
                speedManager.OverrideSpeed("ShotQueueEnd", speedMul);

            }
            else if (Preset.IsFastReload)
            {
                var reloadClip = Animation.GetClipByName("reload");
                
                // With fast reload every shot includes a reload. Example: RateOfFire 0.5 with 0.4
                // s shoot and 1.6 s reload clips gives 1.0, so shot plus reload lasts 2 s.
                var speedMul = Preset.RateOfFire * (shootClip.length + reloadClip.length);

                speedManager.OverrideSpeed("Shot", speedMul);
                speedManager.OverrideSpeed("AimShot", speedMul);
                speedManager.OverrideSpeed("ShotFinal", speedMul);
                speedManager.OverrideSpeed("AimShotFinal", speedMul);
                speedManager.MultiplySpeed("Reload", speedMul);
                speedManager.MultiplySpeed("AimingOn", speedMul);
                speedManager.MultiplySpeed("AimingOff", speedMul);
            }
            else
            {
                var speedMul = Preset.RateOfFire * shootClip.length;

                speedManager.OverrideSpeed("Shot", speedMul);
                speedManager.OverrideSpeed("AimShot", speedMul);
                speedManager.OverrideSpeed("ShotFinal", speedMul);
                speedManager.OverrideSpeed("AimShotFinal", speedMul);
            }

            if (!Preset.IsFastReload)
            {
                var reloadClip = Animation.GetClipByName("reload");
                // Makes the reload clip last Preset.ReloadTime seconds. Example: a 2 s clip with
                // ReloadTime 4 gives 0.5. A zero-length clip is treated as 1 s.
                speedManager.MultiplySpeed("Reload", (reloadClip.length == 0 ? 1.0f : reloadClip.length) / Preset.ReloadTime);
            }
        }

        public override void RequestShoot()
        {
            if (!Enabled) return;

            // An empty clip ignores the request, leaving the reload to the OnClipEmpty path.
            if (Clip.IsEmpty)
                return;

            FSMMediator.UpdateAmmo(Clip.AmmoCurrent);
            base.RequestShoot();
        }

        private IEnumerator LateShoot(Vector3 aDirection, bool isScope)
        {
            // Ragdoll poses are refreshed, then the coroutine waits for a physics step so the
            // raycasts below run after that step.
            _ragdollManager.UpdateRagdollPoses();

            yield return new WaitForFixedUpdate();

            // One round is spent per shot, however many pellets the loop spawns.
            Clip.SpendAmmo();

            for (int i = 0; i < Preset.ProjectilesNum; ++i)
            {
                var projectile = MakeProjectile(Owner, isScope);

                var hitPosition = ShootTarget(Owner, projectile, GetProjectileTargetPosition(aDirection, isScope));

                // Scoped, non-iron-sight shots during a running mission land at once. All others
                // fly from ShootPoint at ProjectileSpeed.
                if (isScope && !Preset.IsIronSight && this.MissionLogic.State == MissionState.InProgress)
                {
                    projectile.InstantHit(hitPosition);
                }
                else
                {
                    projectile.InitFly(Preset.ProjectileSpeed, ShootPoint, hitPosition);
                }
            }

            GameController.OnShoot(Owner);

            FSMMediator.UpdateAmmo(Clip.AmmoCurrent);
            FSMMediator.IsCoolDown = true;

            // The cooldown coroutine, which clears IsCoolDown, starts only while the object is
            // active.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(WaitCoolDown());
            }
        }

        public override void Shoot(Vector3 aDirection, bool isScope)
        {   
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(LateShoot(aDirection, isScope));
            }
        }

        /// <summary>
        /// Counts unscaled time, so slow motion does not stretch the cooldown, and pauses stop the
        /// count. Example: RateOfFire 4 gives 0.25 s.
        /// </summary>
        private IEnumerator WaitCoolDown()
        {
            float time = 0;
            float endTime = 1 / Preset.RateOfFire;

            while (time < endTime)
            {
                yield return new WaitForEndOfFrame();

                if (!_missionLogic.IsPaused)
                {
                    time += Time.unscaledDeltaTime;
                }
            }

            FSMMediator.IsCoolDown = false;
        }

        private void CheckAutoShot()
        {
            // AutoShot is cleared every frame and set again only while every condition below
            // holds.
            FSMMediator.AutoShot = false;

            if (_missionLogic == null)
            {
                return;
            }

            if (_missionLogic.IsPaused)
            {
                ShotEndRequest = true;
            }

            // Automatic fire continues with ammo left while enabled, and either no end request is
            // pending and the FSM is not blocked, or a queue is still unfinished.
            if (Preset.IsAutomatic && Clip.AmmoCurrent > 0 && Enabled && (!ShotEndRequest && !FSMMediator.IsBlocked || IsShotQueue))
            {
                if (_missionLogic.State == MissionState.InProgress)
                {
                    if (!FSMMediator.IsAttackedMode || !FSMMediator.IsInScope)
                    {
                        FSMMediator.AutoShot = true;
                    }
                }
            }
        }

        private bool IsShotQueue
        {
            // True while ammo is not a multiple of the queue length. Example: with ShotQueueLength
            // 3, ammo 7 is mid-queue (7 % 3 = 1) and ammo 6 is not.
            get { return !(Clip.AmmoCurrent % Preset.ShotQueueLength == 0); }
        }

        private Vector3 GetProjectileTargetPosition(Vector3 origin, bool isScope)
        {
            // Single projectiles and zero spread aim exactly at the given point.
            if (Preset.ProjectilesNum <= 1 || Preset.BuckshotSpread <= 0) return origin;

            float offsetRadius = (isScope ? Preset.AimBuckshotSpread : Preset.BuckshotSpread) / 2;
            // The offset lies in the camera's view plane, within half the spread. Example: a
            // spread of 2 gives a radius of 1.
            var offset = MainCamera.transform.rotation * (Vector3)(Random.insideUnitCircle * offsetRadius);

            return origin + offset;
        }

        /// <summary>
        /// Returns where the projectile should end up. A hit creature part is damaged here as a
        /// side effect, and a miss returns the aim point itself.
        /// </summary>
        protected ProjectileHitPosition ShootTarget(WeaponDispatcher owner, IAmmoItem projectile, Vector3 point)
        {
            var camTransform = MainCamera.transform;
            var hitPositionData = new ProjectileHitPosition(point);
            RaycastHit[] raycastHits = null;

            var ray = new Ray(camTransform.position, Vector3.Normalize(point - camTransform.position));

            // A zero or negative collision radius means a single thin ray that collects every hit
            // along its length.
            bool isPointHit = projectile.CollisionRadius <= 0;

            // Layers ignored by every cast. NotCharacter also drops the Characters layer for the
            // obstacle check.
            int playerFriendly = ~(1 << LayerMask.NameToLayer("WeaponIngame") |
                                   1 << LayerMask.NameToLayer("Ignore Raycast") |
                                   1 << LayerMask.NameToLayer("DeadCharacters") |
                                   1 << LayerMask.NameToLayer("Birds") |
                                   1 << LayerMask.NameToLayer("FatalityCharacter"));

            int characterLayer = 1 << LayerMask.NameToLayer("Characters");
            int NotCharacter = playerFriendly & ~characterLayer;

            if (isPointHit)
            {
                raycastHits = Physics.RaycastAll(ray, Preset.FireRange, playerFriendly);
            }
            else
            {
                RaycastHit hit;
                var rayLength = Preset.FireRange;

                // A thick projectile first finds the nearest non-creature obstacle. rayLength is
                // then cut to that distance so creatures behind it are not hit, and the obstacle
                // becomes the default end point.
                if (Physics.Raycast(ray, out hit, rayLength, NotCharacter))
                {
                    rayLength = hit.distance;
                    hitPositionData = new ProjectileHitPosition(hit.point, hit.transform);
                    hitPositionData.SetEndEffectData(hit.transform, hit.transform.InverseTransformPoint(hit.point));
                }

                Vector3 _origin = ray.origin;
                Vector3 _direction = ray.direction;
                // Two axes across the ray direction, used to lay out rings of parallel rays around
                // the centre ray.
                Vector3 _camVertical = Vector3.Cross(Vector3.up, _direction).normalized;
                Vector3 camHorizontal = Vector3.Cross(_direction, _camVertical).normalized;

                float projectileRadius = projectile.CollisionRadius;
                // Rings are spaced about 0.25 apart. Example: radius 0.5 gives 2 rings of 6 and 13
                // rays plus the centre, 20 in all. A radius under 0.125 rounds to no rings,
                // leaving only the centre ray.
                int numVerticalSteps = Mathf.RoundToInt(projectileRadius / 0.25f);
                float projectileStep = projectileRadius / numVerticalSteps;

                var rays = new List<Vector3>()
                {
                    ray.origin
                };

                var hits = new List<RaycastHit>();

                for (int i = 0; i < numVerticalSteps; ++i)
                {
                    var currStepLength = (i + 1) * projectileStep;

                    // Each ring gets roughly one ray per 0.25 of circumference, but never fewer
                    // than 4.
                    var numHorizontalSteps = Mathf.Max(Mathf.RoundToInt(2 * Mathf.PI * currStepLength / 0.25f), 4);
                    var rotationAngleStep = 2 * Mathf.PI / numHorizontalSteps;

                    for (int j = 0; j < numHorizontalSteps; ++j)
                    {
                        var vecAngle = j * rotationAngleStep;

                        rays.Add(_origin + _camVertical * currStepLength * Mathf.Cos(vecAngle) + camHorizontal * currStepLength * Mathf.Sin(vecAngle));
                    }
                }

                foreach (var currRay in rays)
                {
                    if (Physics.Raycast(currRay, _direction, out hit, rayLength, characterLayer))
                    {
                        // Distance is recomputed from the shared camera origin so hits from offset
                        // rays compare on one scale.
                        hit.distance = Vector3.Distance(_origin, hit.point);
                        hits.Add(hit);
                    }
                }

                raycastHits = hits.ToArray();
            }

            if (raycastHits == null || raycastHits.Length == 0)
            {
                return hitPositionData;
            }

            var orderedHits = raycastHits.GetSortedRaycastHits();

            var hittedRagdolls = new List<Transform>();

            foreach (var orderedHit in orderedHits)
            {
                var collider = orderedHit.collider;

                // For thin rays, the first solid collider with no HitDetector and no Rigidbody
                // stops the shot at that surface.
                if (!collider.isTrigger && collider.GetComponent<HitDetector>() == null && !collider.GetComponent<Rigidbody>()  && isPointHit  )
                {
                    var hitPos = new ProjectileHitPosition(orderedHit.point, collider.transform);
                    hitPos.SetEndEffectData(collider.transform, collider.transform.InverseTransformPoint(orderedHit.point));
                    return hitPos;
                }

                var hitDetector = collider.GetComponent<HitDetector>();

                // Colliders that are not creature parts are skipped. For thick shots, so are hits
                // farther from the centre ray than the collision radius.
                if (hitDetector == null || (!isPointHit && DistanceToRay(ray, orderedHit.point) > projectile.CollisionRadius))
                {
                    continue;
                }

                var ragdollRef = hitDetector.transform.GetComponentInParent<RagdollRef> ();
                var rootTransform = ragdollRef.ViewRoot;

                if (hittedRagdolls.Contains(rootTransform))
                {
                    continue;
                }
                
                hittedRagdolls.Add(rootTransform);

                // All hit parts of the same creature, kept in the sorted order.
                var currHits = orderedHits.Where(currHit => currHit.collider.transform.GetComponentInParent<RagdollRef>() == ragdollRef &&
                                        currHit.collider.GetComponent<HitDetector>() != null).ToArray();
                
                var targetedHits = TrimTargetsAfterArmor(currHits);

                // The preferred target is the vital organ with the largest damage multiplier in
                // front of any armour, then the first body hit, then any hit part of this
                // creature.
                var viscusHit = targetedHits.Where(currHit => currHit.collider.GetComponent<HitDetector>().IsViscus())
                                    .OrderByDescending(currHit => _sharedLogic.Defs.monsterBodyPartValues.damageMultipliers[currHit.collider.GetComponent<HitDetector>().BodyPart.ToString()])
                                    .FirstOrDefault();

                if (viscusHit == null)
                {
                    viscusHit = targetedHits.FirstOrDefault(currHit => currHit.collider.GetComponent<HitDetector>().IsBody()) ?? currHits.FirstOrDefault();
                }

                var targetHit = viscusHit;

                var hitObject = targetHit.collider.gameObject;

                var hitPartInfo = hitObject.GetComponent<HitDetector>();

                // Armour takes no damage, but it still becomes the end point.
                if (hitPartInfo != null && !hitPartInfo.IsArmor())
                {
                    // Damage is split evenly across pellets, so each of 5 pellets deals a fifth.
                    hitPartInfo.Hit(Preset.Damage / Preset.ProjectilesNum, owner, projectile);
                    GameController.OnAccurateShot();

                    if (hitPartInfo.IsViscus())
                    {
                        GameController.OnSniperShot();
                    }
                }

                hitPositionData = new ProjectileHitPosition(targetHit.point, targetHit.collider.transform, ragdollRef.ViewRoot.gameObject,
                                                    ragdollRef.ViewBone(targetHit.collider.transform).gameObject);

                var hitBone = ragdollRef.ViewBone(targetHit.collider.transform);

                hitPositionData.SetEndEffectData(hitBone, hitBone.InverseTransformPoint(targetHit.point));

                // Returns after the first creature handled, so one projectile damages at most one
                // creature.
                return hitPositionData;
            }

            return hitPositionData;
        }

        /// <summary>
        /// Keeps the hits in order up to, but not including, the first armour part. Callers must
        /// pass only colliders that have a HitDetector.
        /// </summary>
        private static List<RaycastResult> TrimTargetsAfterArmor(RaycastResult[] targets)
        {
            var hits = new List<RaycastResult>();

            for (int i = 0; i < targets.Count(); i++)
            {
                var currTarget = targets[i];

                if (currTarget.collider.GetComponent<HitDetector>().IsArmor())
                {
                    break;
                }

                hits.Add(targets[i]);
                
            }
            
            return hits;
        }

        protected SimpleProjectile MakeProjectile(WeaponDispatcher owner, bool isScope)
        {
            Vector3 vPosition = Constructor.ShootPoint.position;
            Quaternion vRotation = Constructor.ShootPoint.rotation;

            // The pooled instance spawns at the constructor's shoot point under ProjectileName.
            var projectile = _poolManager.Spawn(ProjectileName, vPosition, vRotation).transform;
            var projectileObject = projectile.gameObject;

            projectileObject.SetLayerRecursively(MyLayer);

            var ammoItem = projectileObject.GetInterface<IAmmoItem>();

            ammoItem.Owner = owner;

            projectileObject.transform.parent = null;

            // Stops physics collisions between the weapon's layer and the projectile layer.
            Physics.IgnoreLayerCollision(TransformCache.gameObject.layer, MyLayer);

            var ammo = projectile.GetComponent<SimpleProjectile>();
            
            ammo.SetLevel(Constructor.ProjectileLevel);

            if (Preset.StartBuckshotSpread > 0)
            {
                Vector3 offset = Preset.StartBuckshotSpread * Random.insideUnitSphere;
                // A positive local Z keeps the random start offset in front of the muzzle.
                offset.z = Mathf.Abs(offset.z);

                projectile.position += projectile.TransformDirection(offset);
            }

            return ammo;
        }

        protected override void Update()
        {
            base.Update();

            CheckAutoShot();
        }

        protected override void OnStartShoot()
        {
            base.OnStartShoot();

            // Outside scope the mounted projectile model is hidden while firing, and OnStopShoot
            // shows it again.
            if (Constructor.Projectile != null && !FSMMediator.IsInScope)
            {
                Constructor.Projectile.SetActive(false);
            }
        }

        protected override void OnStopShoot()
        {
            base.OnStopShoot();

            if (Constructor.Projectile != null && !FSMMediator.IsInScope)
            {
                Constructor.Projectile.SetActive(true);
            }
        }

        private float DistanceToRay(Ray ray, Vector3 point)
        {
            // Distance from the point to the ray's line. Ray normalises its direction, so the
            // cross product's magnitude equals that distance.
            return Vector3.Cross(ray.direction, point - ray.origin).magnitude;
        }

        protected override void OnIdleState()
        {
            base.OnIdleState();
        }
    }
}
