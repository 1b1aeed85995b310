/*
 * Describes impact effects per projectile. A preset holds one description per group of surface
 * materials, and each description has a prefab, a sound and material names. Load caches one copy
 * of the prefab per description, and later spawns use that copy as the template. Each description
 * keeps only its most recent spawned instance, so Stop and Play act on that instance. Descriptions
 * whose prefab carries an EndEffectBase are spawned inactive so their Play can be called later.
 */
using System;
using UnityEngine;

namespace MH.WeaponSystem
{
    [Serializable]
    public class EndEffectPreset
    {
        [SerializeField]
        private string _id;

        [SerializeField]
        private EndEffectDescription[] _endEffectsDescription;

        public string Id { get { return _id; } }
        /// <summary>
        /// A single description is returned whatever the material. Otherwise the first description
        /// listing the material is returned, or null if none does.
        /// </summary>
        public EndEffectDescription GetEndEffectByMaterial(PhysicMaterial material)
        {
            if(_endEffectsDescription.Length == 1)
            {
                return _endEffectsDescription[0];
            }

            for(int i = 0; i < _endEffectsDescription.Length; i++)
            {
                if(_endEffectsDescription[i].ContainsMaterial(material))
                {
                    return _endEffectsDescription[i];
                }
            }
            return null;
        }

        public void Load()
        {
            for (int i = 0; i < _endEffectsDescription.Length; i++)
            {
                _endEffectsDescription[i].Load();
            }
        }
    }

    /// <summary>
    /// One impact variant: its prefab, its sound, and the surface materials it applies to.
    /// </summary>
    [Serializable]
    public class EndEffectDescription
    {
        [SerializeField]
        private string _soundName;

        [SerializeField]
        private GameObject _effect;

        [SerializeField]
        private bool _hideRoot;
        public bool HideRoot { get { return _hideRoot; } }

        [SerializeField]
        private PhysicMaterial[] _associatedMaterals;

        /// <summary>
        /// Copy made by Load. It is preferred over the prefab as the template in Instantiate.
        /// </summary>
        private GameObject _effectLoaded;
        private Transform _parent;
        private GameObject _endEffect;
        private ParticleSystem _particles;

        /// <summary>
        /// Checks the prefab, not the loaded copy.
        /// </summary>
        public GameObject EffectGameObject { get { return _effectLoaded != null ? _effectLoaded : _effect; } }
        public string SoundName { get { return _soundName; } }
        public bool NeedEarlyInit { get { return _effect.GetComponent<EndEffectBase>() != null; } }

        /// <summary>
        /// Matches by name, so different material objects with the same name count as a match.
        /// </summary>
        public bool ContainsMaterial(PhysicMaterial material)
        {
            for (int i = 0; i < _associatedMaterals.Length; i++)
            {
                if (_associatedMaterals[i].name == material.name)
                {
                    return true;
                }
            }
            return false;
        }

        public void Load()
        {
            if(_effectLoaded == null)
            {
                _effectLoaded = UnityEngine.Object.Instantiate(_effect) as GameObject;
                _effectLoaded.SetActive(false);
            }
        }

        /// <summary>
        /// Places the instance at point in the parent's local space, turned 180 degrees around Y
        /// relative to the parent. The position passed to Instantiate is overwritten by the local
        /// position set after parenting.
        /// </summary>
        public GameObject Instantiate(Transform parent, Vector3 point)
        {
            _parent = parent;
            _endEffect = UnityEngine.Object.Instantiate(EffectGameObject, parent.position + parent.TransformPoint(point), parent.rotation) as GameObject;
            _endEffect.SetActive(true);
            _endEffect.transform.parent = parent;
            _endEffect.transform.localPosition = point;
            _endEffect.transform.localRotation = Quaternion.Euler(0, 180, 0);

            _particles = _endEffect.GetComponent<ParticleSystem>();

            // Scripted effects start hidden, with auto-play off, until Play is called.
            if(NeedEarlyInit)
            {
                Stop();
            }

            return _endEffect;
        }

        /// <summary>
        /// Hides the last spawned instance and stops its particles playing on the next activation.
        /// </summary>
        public void Stop()
        {
            if (_endEffect) _endEffect.SetActive(false);
            if(_particles != null) _particles.playOnAwake = false;
        }

        /// <summary>
        /// Shows and plays the last spawned instance, then plays the sound at the parent's
        /// position. Any exception from the sound call, including a null parent before Instantiate,
        /// is swallowed.
        /// </summary>
        public void Play()
        {
            if (_endEffect) _endEffect.SetActive(true);

            if (_particles != null)
            {
                _particles.Play();
            }

            try { MasterAudio.PlaySound3DAtVector3(_soundName, _parent.position); }
            catch { }
        }
    }
}
