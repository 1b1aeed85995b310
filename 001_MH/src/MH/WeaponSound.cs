/*
 * Plays a projectile weapon's shot, reload, scope and iron-sight sounds by subscribing to the
 * weapon's events in Start, and registers any child sound groups with Master Audio. Each sound
 * plays at a fixed point, the shoot point for shots and the weapon position for the rest, and is
 * skipped when its name is left empty. Reload is triggered either by the weapon's reload event or
 * by an animation event, never both.
 */
using UnityEngine;
using MH.WeaponSystem;

namespace MH
{
    public class WeaponSound : MonoBehaviour
    {
        /// <summary>
        /// When set, the reload sound's pitch follows the weapon's Reload override speed.
        /// </summary>
        [SerializeField]
        bool _pitchReloadSound;                                         
        [SerializeField]
        bool _playReloadByAnimEvent = false;

        ProjectileWeapon _weapon;
        DynamicSoundGroupCreator _dynamicSound;
        WeaponAnimEventDispatcher _animEventDispatcher;    

        [SerializeField]
        string _shotSound = string.Empty;
        [SerializeField]
        string _reloadSound = string.Empty;
        [SerializeField]
        string _scopeOnSound = string.Empty;
        [SerializeField]
        string _scopeOffSound = string.Empty;
        [SerializeField]
        string _IronSightOnSound = string.Empty;
        [SerializeField]
        string _IronSightOffSound = string.Empty;
        [SerializeField]
        float _baseReloadPitch = 1.0f;

        /// <summary>
        /// Needs a ProjectileWeapon on the same object, and also a child WeaponAnimEventDispatcher
        /// when _playReloadByAnimEvent is set; otherwise Start throws.
        /// </summary>
        void Start()
        {
            _weapon = GetComponent<ProjectileWeapon>();
            _weapon.OnShootStarted += OnShootStarted;
            _weapon.OnToggleScope += OnToggleScope;
            _weapon.OnToggleIronSight += OnToggleIronSight;
            _dynamicSound = GetComponentInChildren<DynamicSoundGroupCreator>();
            if (_dynamicSound != null)
            {
                _dynamicSound.CreateItems();
            }
            if (_playReloadByAnimEvent)
            {            
                _animEventDispatcher = GetComponentInChildren<WeaponAnimEventDispatcher>();
                _animEventDispatcher.OnReloadSound += OnReloadStarted;
            }
            else
            {
                _weapon.OnReloadStarted += OnReloadStarted;
            }
        }


        void OnShootStarted()
        {
            if (_shotSound != string.Empty)
            {
                // Played at the shoot point's position at that moment, and the sound does not
                // follow the weapon afterwards.
                MasterAudio.PlaySound3DAtVector3(_shotSound, _weapon.ShootPoint.position);
            }
        }
        void OnReloadStarted()
        {
            if (_reloadSound != string.Empty)
            {
                if (_pitchReloadSound)
                {
                    var defReloadTime = _weapon.GetComponent<MecanimEventSystem.MesSpeedManager>().GetOverrideSpeed("Reload");
                    // Pitch is the Reload override speed times _baseReloadPitch; for example, a
                    // speed of 1.5 with a base of 0.8 gives 1.2.
                    var newReloadSpeed = defReloadTime * _baseReloadPitch;
                    // The third argument is full volume and the fourth is the pitch.
                    MasterAudio.PlaySound3DAtVector3(_reloadSound, _weapon.transform.position, 1, newReloadSpeed);
                }
                else
                {
                    MasterAudio.PlaySound3DAtVector3(_reloadSound, _weapon.transform.position);
                }            
            }        
        }
        void OnToggleScope(bool isOn)
        {
            if (isOn)
            {
                if (_scopeOnSound != string.Empty)
                {
                    MasterAudio.PlaySound3DAtVector3(_scopeOnSound, _weapon.transform.position);
                }
            }
            else
            {
                if (_scopeOffSound != string.Empty)
                {
                    MasterAudio.PlaySound3DAtVector3(_scopeOffSound, _weapon.transform.position);
                }
            }
        }

        void OnToggleIronSight(bool isOn)
        {
            if (isOn)
            {
                if (_IronSightOnSound != string.Empty)
                {
                    MasterAudio.PlaySound3DAtVector3(_IronSightOnSound, _weapon.transform.position);
                }
            }
            else
            {
                if (_IronSightOffSound != string.Empty)
                {
                    MasterAudio.PlaySound3DAtVector3(_IronSightOffSound, _weapon.transform.position);
                }
            }
        }
    }
}
