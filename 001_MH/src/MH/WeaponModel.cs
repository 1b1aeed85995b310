/*
 * Drives the in-game weapon HUD. It copies the active projectile weapon's clip and preset into
 * properties every frame, and LateUpdate draws them as crosshair arm offsets, button alpha, ammo
 * text and the reload bar. WeaponDispatcher events feed it: scope and iron-sight toggles switch
 * modes and fade the scope panel, a shot tweens the shared _shootSpread out and back, and a weapon
 * change resets the spread. Dependencies are injected in Start, so every handler assumes Start has
 * run. While scoped, a throttled raycast from the main camera fades in the name of the character
 * under the sights.
 */
using DG.Tweening;
using MH.AbilitySystem;
using MH.AI;
using MH.Common;
using MH.Trigger;
using UniRx;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using MH.WeaponSystem;
using UnityEngine.Assertions;

namespace MH
{
	public class WeaponModel : MonoBehaviour
    {
        /// <summary>
        /// The resting spread is half the weapon's combined spread, and the peak after a shot is
        /// the full value. With BlindShootSpread 10 and BuckshotSpread 6, the spread rests at 8 and
        /// peaks at 16.
        /// </summary>
        private const float SpreadStartMultipler = 0.5f;
        private const float SpreadEndMultipler = 1.0f;
        /// <summary>
        /// Durations in seconds: 0.05 to expand on a shot, 0.6 to settle back to rest, and 0.25 to
        /// retarget after an iron-sight toggle.
        /// </summary>
        private const float SpreadTime = 0.05f;
        private const float SpreadNormilizeTime = 0.6f;
        private const float SpreadAimTime = 0.25f;
        /// <summary>
        /// Base distance of each crosshair arm from the centre, to which the live spread is added.
        /// In the 8/16 example the arms rest at 23 and flick out to 31.
        /// </summary>
        private const float CrosshairStartOffset = 15f;
        /// <summary>
        /// The monster scan runs at most once per 0.333 s of unscaled time, and the name label
        /// fades over the same span.
        /// </summary>
        private const float MonsterScanPeriud = 0.333f;
        private const float MonsterNameShowTime = 0.333f;

        [SerializeField]
        private CanvasGroup _scopePanel;
        [SerializeField]
        private Image _scopeButton;
        [SerializeField]
        private Image _scopeButtonActive;
        [SerializeField]
        private GameObject _crosshair;
        [SerializeField]
        private RectTransform _crosshairTop;
        [SerializeField]
        private RectTransform _crosshairDown;
        [SerializeField]
        private RectTransform _crosshairLeft;
        [SerializeField]
        private RectTransform _crosshairRight;
        [SerializeField]
        private Slider _reloadBar;
        [SerializeField]
        private Button _reloadBtn;
        [SerializeField]
        private Image _attackButton;
        [SerializeField]
        private Text _ammoCurrent;
        [SerializeField]
        private Text _ammoMax;
        [SerializeField]
        private Text _monsterName;

	    [Dependency]
	    private WeaponDispatcher _weaponDispatcher;

        [Dependency]
        private GameInput _inputDispatcher;

        [Dependency]
        private IngameHUD _hud;

        [Dependency]
        private TriggerManager _triggerManager;

        /// <summary>
        /// _shootSpread is the live value the crosshair reads; tweens move it between
        /// _shootSpreadStart and _shootSpreadEnd.
        /// </summary>
        private float _shootSpread;
        private float _shootSpreadStart;
        private float _shootSpreadEnd;
        private float _zoomModifier;
        private Tween _spreadTwean;
        private Tween _scopeTwean;

        private Tween _monsterNameShowTween;
        private Tween _monsterNameHideTween;

        private float _prevReloadingProgress;
        private Camera _camera;
        private bool _isMonsterNameShown;
        private float _scanMonsterLastTime;

        public int AmmoCurrent { get; private set; }
        public int AmmoMax { get; private set; }

        /// <summary>
        /// Setting a different value fires the MissionZoom trigger, and UpdateScopeData passes the
        /// value to the camera controller every frame.
        /// </summary>
        public float ZoomModifier
        {
            get
            {
                return _zoomModifier;
            }
            set
            {
                if (value != ZoomModifier)
                {
                    _triggerManager.Trigger("MissionZoom");
                }
                _zoomModifier = value;
            }
        }

        public float ZoomPrettyFormat { get; private set; }
        public bool ScopeMode { get; private set; }
        public bool IronSightMode { get; private set; }
        public bool CrosshairBlocked { get; private set; }
        public bool BlindShootEnabled { get; private set; }
        public bool ShootBlocked { get; private set; }
        public float ReloadingProgress { get; private set; }
        public bool ShootDisable { get; private set; }
        /// <summary>
        /// Both read live UI state, so they report false while the button objects are inactive or
        /// disabled.
        /// </summary>
        public bool AttackButtonEnabled { get { return _attackButton.isActiveAndEnabled; } }
        public bool ScopePanelEnabled { get { return _scopeButton.isActiveAndEnabled; } }

        public void Start()
        {
            // Injection has to come first, because the subscriptions below and the ZoomModifier
            // setter dereference injected fields.
            ContainerHolder.Container.BuildUp(this);
            _weaponDispatcher.OnToggleScope += OnReceiveToggleScope;
            _weaponDispatcher.OnToggleIronSight += OnReceiveToggleIronSight;
            _weaponDispatcher.OnShoot += OnShootStarted;
            _weaponDispatcher.OnActiveWeaponChanged += OnActiveWeaponChanged;
            _weaponDispatcher.OnShootEnableChanged += UpdateWeaponData;

            _scopePanel.gameObject.SetActive(false);
            // _zoomModifier already defaults to 0, so this assignment does not fire MissionZoom.
            ZoomModifier = 0f;
            UpdateWeaponStaticData();
            _camera = Camera.main;
            _monsterName.text = string.Empty;
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
            // The null check covers an object destroyed before Start injected the dispatcher.
            if (_weaponDispatcher != null)
            {
                _weaponDispatcher.OnToggleIronSight -= OnReceiveToggleIronSight;
                _weaponDispatcher.OnToggleScope -= OnReceiveToggleScope;
                _weaponDispatcher.OnShoot -= OnShootStarted;
                _weaponDispatcher.OnActiveWeaponChanged -= OnActiveWeaponChanged;
                _weaponDispatcher.OnShootEnableChanged -= UpdateWeaponData;
            }
            if (_spreadTwean != null)
            {
                _spreadTwean.Kill();
            }
            if (_scopeTwean != null)
            {
                _scopeTwean.Kill();
            }
        }

        public void ShootStart()
        {
            _weaponDispatcher.FireStart();
        }

        public void ShootEnd()
        {
            _weaponDispatcher.FireEnd();
        }

        public void ToggleScope()
        {
            _weaponDispatcher.RequestToggleScope();
        }

        public void ForceReload()
        {
            _weaponDispatcher.Reload();
        }

        public void SwapGun()
        {
            _weaponDispatcher.SwapGun();
        }

        private void Update()
        {
            UpdateWeaponData();
            UpdateScopeData();
            ScanMonster();
        }

        private void LateUpdate()
        {
            // Outside scope mode the scope button dims to 0.25 alpha while the player moves.
            // Frames where DOTween.IsTweening reports the button image are skipped.
            if (!ScopeMode && !DOTween.IsTweening(_scopeButton))
            {
                _scopeButton.color = new Color(1f, 1f, 1f, _hud.PlayerModel.IsMoving ? 0.25f : 1f);
            }

            _crosshair.SetActive(!CrosshairBlocked);
            if (!CrosshairBlocked)
            {
                // Each arm moves outward along its own axis by the same amount, so the crosshair
                // opens symmetrically.
                _crosshairTop.anchoredPosition = Vector2.up * (CrosshairStartOffset + _shootSpread);
                _crosshairDown.anchoredPosition = -Vector2.up * (CrosshairStartOffset + _shootSpread);
                _crosshairRight.anchoredPosition = Vector2.right * (CrosshairStartOffset + _shootSpread);
                _crosshairLeft.anchoredPosition = -Vector2.right * (CrosshairStartOffset + _shootSpread);
            }

            // The attack button shows at 0.25 alpha whenever shooting is blocked or disabled.
            _attackButton.color = new Color(1f, 1f, 1f, ShootBlocked || ShootDisable ? 0.25f : 1f);

            _reloadBar.value = ReloadingProgress;
            _ammoCurrent.text = AmmoCurrent.ToString();
            _ammoMax.text = "/ " + AmmoMax;
            // Reload is offered only for a partly used clip, and only while the attack button is
            // active. With a 12-round clip it is interactable from 1 to 11 rounds, but not at 0 or
            // 12.
            _reloadBtn.interactable = AttackButtonEnabled && AmmoCurrent > 0 && AmmoCurrent < AmmoMax;
        }

        private void OnReceiveToggleScope(bool isOn)
        {
            ScopeMode = isOn;
            // ElfVisionModel has to sit on the same GameObject; a null from GetComponent here
            // would throw.
            GetComponent<ElfVisionModel>().NeedShow(isOn);
            SetScopeVisiblity();
            if (ScopeMode)
            {
                // Clearing the label on entry keeps a stale name from showing before ScanMonster's
                // first hit.
                _monsterName.text = string.Empty;
            }
        }
        private void SetScopeVisiblity()
        {
            // Killing the running fade first keeps a quick on/off toggle from leaving two fades
            // competing for the panel alpha.
            if (_scopeTwean != null) { _scopeTwean.Kill(); }
            if (ScopeMode)
            {
                _scopePanel.gameObject.SetActive(true);
                // Passing true to SetUpdate makes the fade run on unscaled time, so it still
                // completes while Time.timeScale is zero.
                _scopeTwean = _scopePanel.DOFade(1f, 0.2f).SetUpdate(UpdateType.Normal, true);
                _triggerManager.Trigger("MissionScope");
            }
            else
            {
                // The panel is deactivated only after it has fully faded out.
                _scopeTwean = _scopePanel.DOFade(0f, 0.2f).SetUpdate(UpdateType.Normal, true)
                    .OnComplete(() => { _scopePanel.gameObject.SetActive(false); });
            }

            _scopeButton.DOFade(ScopeMode ? 0 : 1, 0.2f);
            _scopeButtonActive.DOFade(ScopeMode ? 1 : 0, 0.2f);
        }

        private void OnReceiveToggleIronSight(bool isOn)
        {
            IronSightMode = isOn;

            var projectileWeapon = _weaponDispatcher.ActiveWeapon as ProjectileWeapon;
            // Only buckshot weapons (BuckshotSpread above zero) change spread when aiming; other
            // weapons keep the values from UpdateWeaponStaticData.
            if (projectileWeapon != null && projectileWeapon.Preset.BuckshotSpread > 0f)
            {
                // Example: BlindShootSpread 4, BuckshotSpread 8 and AimBuckshotSpread 2 give a
                // spread of 6 when aimed (rest 3, peak 6) and 12 otherwise (rest 6, peak 12).
                var spread = projectileWeapon.Preset.BlindShootSpread + (IronSightMode ? projectileWeapon.Preset.AimBuckshotSpread : projectileWeapon.Preset.BuckshotSpread);
                _shootSpreadStart = spread * SpreadStartMultipler;
                _shootSpreadEnd = spread * SpreadEndMultipler;

                // Glides the live spread to the new resting value over 0.25 s.
                DOTween.To(() => _shootSpread, val => _shootSpread = val, _shootSpreadStart, SpreadAimTime)
                    .SetEase(Ease.Linear);
            }
        }

        private void OnShootStarted()
        {
            // Killing the previous tween lets a rapid follow-up shot restart the expansion from
            // wherever the spread currently is.
            if (_spreadTwean != null){_spreadTwean.Kill();}
            // Two stages: a linear expansion to the peak in 0.05 s, then an InOutSine return to
            // rest over 0.6 s. The second stage starts from OnComplete and is stored back in
            // _spreadTwean, so the next shot can kill it.
            _spreadTwean = DOTween.To(() => _shootSpread, val => _shootSpread = val, _shootSpreadEnd, SpreadTime).SetEase(Ease.Linear).SetUpdate(UpdateType.Normal, true)
                .OnComplete(() =>
                {
                    _spreadTwean = DOTween.To(() => _shootSpread, val => _shootSpread = val, _shootSpreadStart, SpreadNormilizeTime).SetEase(Ease.InOutSine).SetUpdate(UpdateType.Normal, true);
                });
        }

        /// <summary>
        /// Reports whether a ray from the weapon's camera along its forward axis hits anything on
        /// the Characters layer within the preset FireRange.
        /// </summary>
        public bool SightOnTarget()
        {
            if (ShootBlocked || ShootDisable)
            {
                return false;
            }

            var projectileWeapon = _weaponDispatcher.ActiveWeapon as ProjectileWeapon;
            if (projectileWeapon == null || projectileWeapon.Clip == null || projectileWeapon.MainCamera == null)
            {
                return false;
            }

            var cameraTransform = projectileWeapon.MainCamera.transform;
            var forwardPoint = cameraTransform.position + (cameraTransform.forward * projectileWeapon.Preset.FireRange);
            // forwardPoint minus the camera position is just forward scaled by FireRange. Ray
            // normalises the direction, so the distance limit comes from the Raycast argument.
            var lineFromCamToMaxRange = new Ray(cameraTransform.position, forwardPoint - cameraTransform.position);

            // Bit mask with only the Characters layer set.
            var layerMask = 1 << LayerMask.NameToLayer("Characters");
            return Physics.Raycast(lineFromCamToMaxRange, projectileWeapon.Preset.FireRange, layerMask);
        }

        private void OnActiveWeaponChanged()
        {
            UpdateWeaponStaticData();
        }

        /// <summary>
        /// Runs every frame from Update and also on OnShootEnableChanged. A non-projectile weapon
        /// or a missing clip leaves every property at its last value.
        /// </summary>
        private void UpdateWeaponData()
        {
            var projectileWeapon = _weaponDispatcher.ActiveWeapon as ProjectileWeapon;
            if (projectileWeapon == null || projectileWeapon.Clip == null)
            {
                return;
            }

            AmmoCurrent = projectileWeapon.Clip.AmmoCurrent;
            AmmoMax = projectileWeapon.Clip.AmmoMax;
            // The float cast avoids integer division: 3 of 12 rounds gives 0.25 for the reload
            // bar.
            ReloadingProgress = (float)projectileWeapon.Clip.AmmoCurrent / projectileWeapon.Clip.AmmoMax;
            BlindShootEnabled = projectileWeapon.Preset.CanBlindShoot;
            // A weapon that cannot blind-shoot needs iron sight or scope before it may fire.
            ShootBlocked = !BlindShootEnabled && !IronSightMode && !ScopeMode;
            // The crosshair hides for weapons without blind shooting, in scope mode and while
            // reloading.
            CrosshairBlocked = !projectileWeapon.Preset.CanBlindShoot || ScopeMode || projectileWeapon.IsReloading;
            ZoomPrettyFormat = _weaponDispatcher.CameraController.CurrentZoomValue;
            // Combines the dispatcher's lock, ShootBlocked, an empty clip and the preset's
            // fire-button lock into one flag.
            ShootDisable = _weaponDispatcher.DisableShoot || ShootBlocked || (projectileWeapon.Clip.AmmoCurrent == 0) || projectileWeapon.Preset.LockFireButton;
        }

        private void UpdateScopeData()
        {
            _weaponDispatcher.CameraController.UpdateZoom(ZoomModifier);
        }

        /// <summary>
        /// Resets the spread to the resting value of a newly active projectile weapon. It uses the
        /// unaimed BuckshotSpread even if iron-sight mode is still on.
        /// </summary>
        private void UpdateWeaponStaticData()
        {
            var projectileWeapon = _weaponDispatcher.ActiveWeapon as ProjectileWeapon;
            if (projectileWeapon != null)
            {
                _shootSpreadStart = (projectileWeapon.Preset.BlindShootSpread + projectileWeapon.Preset.BuckshotSpread) * SpreadStartMultipler;
                _shootSpreadEnd = (projectileWeapon.Preset.BlindShootSpread + projectileWeapon.Preset.BuckshotSpread) * SpreadEndMultipler;
                _shootSpread = _shootSpreadStart;
            }
        }

        private void ScanMonster()
        {
            if (!ScopeMode)
            {
                return;
            }

            // The throttle uses unscaled time, so scans keep their pace when time is scaled.
            if (Time.unscaledTime - _scanMonsterLastTime < MonsterScanPeriud)
            {
                return;
            }
            _scanMonsterLastTime = Time.unscaledTime;

            RaycastHit hitInfo;
            var layerMask = 1 << LayerMask.NameToLayer("Characters");
            // Casts from the main camera captured in Start, up to 1000 units, against the
            // Characters layer only.
            if (Physics.Raycast(_camera.transform.position, _camera.transform.forward, out hitInfo, 1000f, layerMask))
            {
                // CharacterStats may sit on a parent of the hit collider. A hit without one leaves
                // the label and its shown state unchanged.
                var c = hitInfo.transform.GetComponentInParent<CharacterStats>();
                // The text is assigned only when the name differs, so repeated scans of the same
                // target leave the label alone.
                if (c != null && _monsterName.text != c.Name)
                {
                    _monsterName.text = c.Name;
                }
                // _isMonsterNameShown stops each fade from restarting on every scan while the
                // state holds.
                if (c != null && !_isMonsterNameShown)
                {
                    _monsterName.CrossFadeAlpha(1f, MonsterNameShowTime, true);
                    _isMonsterNameShown = true;
                }
            }
            else
            {
                // A miss fades the label out but keeps the last name as its text.
                if (_isMonsterNameShown)
                {
                    _monsterName.CrossFadeAlpha(0f, MonsterNameShowTime, true);
                    _isMonsterNameShown = false;
                }
            }
        }
    }
}
