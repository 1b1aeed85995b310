/*
 * Spawns a static preview of the monster that the current mission assigns to this spawn point. The
 * GameObject's name is the key into the mission preset's monsters map. Its value selects a monster
 * def whose bundle is loaded asynchronously. OnLoaded places the instance as a child and strips it
 * down to a posed, inert figure.
 */
using Elravan.Resources;
using Evtedor.SharedLogic;
using evtedor.slapi.defTypes;
using UnityDI;
using UnityEngine;
using Elravan.SharedLogic;

namespace MH {
    public class IntroSpawnPoint : MonoBehaviour {
        [Dependency]
        private ISharedLogic _sharedLogic;

        [Dependency]
        private DefData _defData;

        private MissionPresetDef _missionPresetDef;

        private void Start() 
        {
            ContainerHolder.Container.BuildUp(this);

            var currentMissionId = _sharedLogic.Data.self.currentMissionId;
            _missionPresetDef = _defData.missions[currentMissionId];



            if (_missionPresetDef.monsters.ContainsKey(name))
            {
                var monsterTypeId = _missionPresetDef.monsters[name];
                var bundleName = _defData.monsters[monsterTypeId].bundleName;
                ResourceStorage.Instance.TryGet<GameObject>(bundleName, OnLoaded);
            }
            else
            {
                // A name not listed in the preset has no monster, so the point is hidden.
                gameObject.SetActive(false);
            }
        }

        private void OnEnable()
        {
            // OnEnable runs before Start, so on first enable the monster loaded from Start is not
            // yet a child; OnLoaded sets the cutscene flag on that instance itself.
            var hostage = GetComponentInChildren<Hostage>();
            if (hostage != null)
            {
                GetComponentInChildren<Animator>().SetBool("IsCutscene", true);
            }
        }

        private void OnLoaded(GameObject res) 
        {
            var newMonster = GameObjectExtensions.Instantiate(res, transform.position, transform.rotation) as GameObject;
            newMonster.transform.parent = transform;

            var hostage = newMonster.GetComponent<Hostage>();
            if (hostage != null)
            {
                newMonster.GetComponentInChildren<Animator>().SetBool("IsCutscene", true);
            }

            // Kinematic, gravity-free bodies keep the preview frozen in place instead of moved by
            // physics.
            var rigidbodies = newMonster.GetComponentsInChildren<Rigidbody>();
            foreach (var rigidbo in rigidbodies) 
            {
                rigidbo.useGravity = false;
                rigidbo.isKinematic = true;
            }

            var components = newMonster.GetComponentsInChildren<Component>();
            foreach (var component in components)
            {
                // These three scripts stay enabled, while every other MonoBehaviour on the monster
                // is switched off.
                if (component is MonsterWeaponRandomizer || component is FireStarter || component is BreathLocator) {
                    continue;
                }

                var middleComponent = component as MonoBehaviour;
                if (middleComponent) {
                    middleComponent.enabled = false;

                    if (middleComponent is OrganElfVisionVisibility) {
                        middleComponent.renderer.enabled = false;
                    }

                    if (middleComponent is WeaponSystem.HitDetector) {
                        middleComponent.enabled = false;
                    }

                    if (middleComponent is MonsterAttack) {
                        Destroy(middleComponent);
                    }
                }

                // Legacy Animation is a Behaviour but not a MonoBehaviour, so it escaped the
                // disabling above and is played to animate the preview.
                var side = component as Animation;
                if (side) {
                    side.Play();
                }
            }
        }

        private void OnDrawGizmos() {
            Gizmos.color = Color.red;
            Gizmos.DrawCube(transform.position, Vector3.one);
        }
    }
}
