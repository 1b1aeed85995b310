/*
 * The player's hands: builds the equipped primary and secondary weapons from the player's data and
 * the definitions, holds one of them active, and passes the HUD's commands (fire, scope, reload,
 * swap, hide) to it. It relays the active weapon's scope and iron-sight changes to the weapon
 * camera and to its own listeners, and blocks the weapon while the player steps aside.
 */
using System;
using System.Collections.Generic;
using Elravan.Resources;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;

namespace MH.WeaponSystem
{
    public class WeaponDispatcher : MonoBehaviour
    {
        [SerializeField] private GameObject _gloves;
        [SerializeField] private WeaponCameraController _cameraController;

        [Dependency] private ISharedLogic _sharedLogic;
        [Dependency] private MissionLogic _missionLogic;
        [Dependency] private MovementController _movementController;

        /// <summary>
        /// Backing field of DisableShoot; FireStart reads it and drops the request while it is set.
        /// </summary>
        private bool _disableShoot;
        /// <summary>
        /// The last movement state passed to the active weapon, so Update calls SetEnable only when
        /// that state flips.
        /// </summary>
        private bool _blockedByMove;
        /// <summary>
        /// Stays null until Start activates a weapon, and stays null for good if no weapon could be
        /// created; every command checks for that.
        /// </summary>
        private WeaponBase _activeWeapon;

        /// <summary>
        /// Each event starts with an empty handler, so raising it with no listeners does not throw.
        /// </summary>
        public event Action<bool> OnToggleScope = b => { };
        public event Action<bool> OnToggleIronSight = b => { };
        public event Action OnShoot = () => { };
        public event Action OnActiveWeaponChanged = () => { };
        public event Action OnShootEnableChanged = () => { };

        public GameObject Gloves
        {
            get { return _gloves; }
        }

        public WeaponCameraController CameraController
        {
            get { return _cameraController; }
        }

        public WeaponBase ActiveWeapon
        {
            get { return _activeWeapon; }
        }

        /// <summary>
        /// Primary first, then secondary, with an empty id, a repeated id or a weapon that failed
        /// to load left out, so it can hold zero, one or two weapons.
        /// </summary>
        public WeaponBase[] AllWeapons { get; private set; }

        public WeaponNodeCanvasMediator FSMMediator
        {
            // Null while no weapon is active, which makes RequestToggleScope a no-op then.
            get { return _activeWeapon != null ? _activeWeapon.FSMMediator : null; }
        }

        public bool DisableShoot
        {
            get { return _disableShoot; }
            // Turning shooting off also ends any held fire; turning it back on does not restart
            // firing. The change event is raised on every set, even when the value is unchanged.
            set
            {
                _disableShoot = value;
                if (_disableShoot)
                {
                    FireEnd();
                }
                OnShootEnableChanged();
            }
        }

        private void Awake()
        {
            // Readers that run before Start see an empty array instead of null.
            AllWeapons = new WeaponBase[0];
            // The weapons take their gloves from the dispatcher in their Awake, so it must resolve
            // before they are made.
            ContainerHolder.Container.RegisterInstance(this);
        }

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            if (_cameraController == null)
            {
                // Falls back to any camera controller in the scene; if none is found the field
                // stays null, and every camera call below checks for that.
                _cameraController = FindObjectOfType<WeaponCameraController>();
            }

            var player = _sharedLogic.Data.self.player;
            var weapons = new List<WeaponBase>();
            // Example: primary "a" and secondary "a" give one weapon, so SwapGun later does
            // nothing; an empty secondary likewise leaves only the primary.
            foreach (var id in new[] { player.primaryWeaponId, player.secondaryWeaponId })
            {
                if (string.IsNullOrEmpty(id) || weapons.Exists(w => w.Id == id))
                {
                    continue;
                }
                var weapon = CreateWeapon(id);
                if (weapon != null)
                {
                    weapons.Add(weapon);
                }
            }
            AllWeapons = weapons.ToArray();

            if (AllWeapons.Length > 0)
            {
                // Only the first weapon is drawn; any other stays inactive as CreateWeapon left
                // it.
                Activate(AllWeapons[0]);
            }
        }

        /// <summary>
        /// Makes the weapon from its bundle under the dispatcher, gives it its parameters, FSM
        /// mediator, projectile and installed upgrades, and keeps it hidden.
        /// </summary>
        private WeaponBase CreateWeapon(string id)
        {
            var def = _sharedLogic.Defs.weapons[id];
            var prefab = ResourceStorage.Instance.Get<GameObject>(def.bundleName).Asset;
            if (prefab == null)
            {
                Debug.LogError("Weapon prefab not found: " + def.bundleName);
                return null;
            }
            var model = (GameObject)Instantiate(prefab, transform.position, transform.rotation);
            // The model is spawned at the dispatcher's pose, and with worldPositionStays set to
            // true it keeps that pose once it becomes a child.
            model.transform.SetParent(transform, true);

            // The weapon component may sit on a child of the prefab root; without one the spawned
            // model is destroyed so nothing is left behind.
            var weapon = model.GetComponentInChildren<WeaponBase>();
            if (weapon == null)
            {
                Debug.LogError("Weapon prefab has no weapon: " + def.bundleName);
                Destroy(model);
                return null;
            }
            weapon.Owner = this;
            weapon.SetParameters(def);
            weapon.Init(weapon.gameObject.CheckAddComponent<WeaponNodeCanvasMediator>());

            var projectileWeapon = weapon as ProjectileWeapon;
            if (projectileWeapon != null)
            {
                projectileWeapon.ProjectileName = def.projectileId;
            }

            // Installed upgrades are applied only to weapons in the owned list; an equipped weapon
            // that is not there keeps its definition values.
            var owned = _sharedLogic.Data.self.player.ownedWeapons;
            if (owned.ContainsKey(id))
            {
                UpgradeSystem.ProcessStateUpgrades(_sharedLogic.Defs, weapon, owned[id]);
            }

            // Kept inactive until Activate makes it the weapon in hand.
            weapon.gameObject.SetActive(false);
            return weapon;
        }

        private void Activate(WeaponBase weapon)
        {
            _activeWeapon = weapon;
            weapon.gameObject.SetActive(true);
            weapon.Enabled = true;
            weapon.Show();
            // Each handler added here is removed in Deactivate, so a weapon swapped out and back
            // in does not raise OnShoot twice.
            weapon.OnShootStarted += OnWeaponShootStarted;

            var projectileWeapon = weapon as ProjectileWeapon;
            if (projectileWeapon != null)
            {
                projectileWeapon.OnToggleScope += OnWeaponToggleScope;
                projectileWeapon.OnToggleIronSight += OnWeaponToggleIronSight;
            }

            if (_cameraController != null)
            {
                // The camera is re-pointed at the new weapon's mount and animator, then given
                // scope values from the weapon's preset.
                _cameraController.CameraPoint = weapon.MountPoint;
                _cameraController.CameraAnimator = weapon.CameraAnimator;
                _cameraController.Init();
                _cameraController.SetScopeParameters(
                    (float)weapon.Preset.GetValue(WeaponParam.AimZoom),
                    (float)weapon.Preset.GetValue(WeaponParam.MaxZoom),
                    (float)weapon.Preset.GetValue(WeaponParam.Stablity));
            }
            // Raised after the camera is set up, so listeners see the new weapon fully in place.
            OnActiveWeaponChanged();
        }

        /// <summary>
        /// This does not clear _activeWeapon; SwapGun calls Activate right after, and that replaces
        /// it.
        /// </summary>
        private void Deactivate(WeaponBase weapon)
        {
            weapon.OnShootStarted -= OnWeaponShootStarted;
            var projectileWeapon = weapon as ProjectileWeapon;
            if (projectileWeapon != null)
            {
                projectileWeapon.OnToggleScope -= OnWeaponToggleScope;
                projectileWeapon.OnToggleIronSight -= OnWeaponToggleIronSight;
            }
            weapon.Enabled = false;
            weapon.gameObject.SetActive(false);
        }

        public void FireStart()
        {
            // FireEnd has no DisableShoot check, so releasing fire always reaches the weapon even
            // while shooting is off.
            if (_activeWeapon == null || _disableShoot)
            {
                return;
            }
            _activeWeapon.RequestShoot();
        }

        public void FireEnd()
        {
            if (_activeWeapon != null)
            {
                _activeWeapon.RequestShootEnd();
            }
        }

        public void RequestToggleScope()
        {
            // The scope goes through the weapon's FSM; the camera follows when the weapon raises
            // OnToggleScope.
            if (FSMMediator != null)
            {
                FSMMediator.ToggleScope();
            }
        }

        public void Reload()
        {
            // Only projectile weapons can reload; for any other weapon the command is ignored.
            var projectileWeapon = _activeWeapon as ProjectileWeapon;
            if (projectileWeapon != null)
            {
                projectileWeapon.RequestReload();
            }
        }

        /// <summary>
        /// Holsters the active weapon and, once its hide animation is over, draws the other one.
        /// </summary>
        public void SwapGun()
        {
            if (_activeWeapon == null || AllWeapons.Length < 2)
            {
                return;
            }
            var previous = _activeWeapon;
            // The index wraps around: with two weapons, index 1 gives (1 + 1) % 2 = 0, back to the
            // primary.
            var next = AllWeapons[(Array.IndexOf(AllWeapons, previous) + 1) % AllWeapons.Length];

            // The delegate is declared before it is assigned so the lambda can refer to itself and
            // unsubscribe after its first call.
            Action onHidden = null;
            onHidden = () =>
            {
                previous.OnHideCompleted -= onHidden;
                Deactivate(previous);
                Activate(next);
                // Activate has already shown the new weapon; its FSM is also told to show only
                // while the mission is in progress.
                if (_missionLogic != null && _missionLogic.State == MissionState.InProgress)
                {
                    next.FSMMediator.Show();
                }
            };
            previous.OnHideCompleted += onHidden;
            // Shooting is ended before the hide starts, so the weapon does not go on firing while
            // it is put away.
            previous.RequestShootEnd();
            previous.Hide();
        }

        public void ForceHide()
        {
            if (_activeWeapon != null)
            {
                // Hides the weapon in hand without switching weapons or changing _activeWeapon.
                _activeWeapon.ForceHide();
            }
        }

        private void Update()
        {
            // Without a movement controller the player always counts as standing still.
            var moving = _movementController != null && _movementController.IsMoving;
            // SetEnable runs only on a change: starting to move disables the weapon once, and
            // stopping enables it once.
            if (_activeWeapon != null && _activeWeapon.FSMMediator != null && moving != _blockedByMove)
            {
                _blockedByMove = moving;
                _activeWeapon.SetEnable(!moving);
            }
        }

        private void OnWeaponShootStarted()
        {
            OnShoot();
        }

        private void OnWeaponToggleScope(bool isOn)
        {
            if (_cameraController != null)
            {
                // The camera switches mode first, then the dispatcher's own listeners are told.
                _cameraController.SetScopeMode(isOn);
            }
            OnToggleScope(isOn);
        }

        private void OnWeaponToggleIronSight(bool isOn)
        {
            if (_cameraController != null)
            {
                _cameraController.SetIronSightMode(isOn);
            }
            OnToggleIronSight(isOn);
        }
    }
}
