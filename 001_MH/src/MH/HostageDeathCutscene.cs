/*
 * Plays a short cinematic when the hostage is attacked. It hides the HUD, leaves scope mode and
 * swaps the main camera for a spawned one that looks from the player toward the hostage and the
 * attacking monster. After a fixed real-time delay it pops the camera, raises OnHostageDeath and
 * asks MissionModel to offer a restart. StartCutscene has to run after Start has injected the
 * dependencies.
 */
using System.Collections;
using UnityDI;
using UnityEngine;

namespace MH
{
    using WeaponSystem;

    public class HostageDeathCutscene : MonoBehaviour
    {
        private const float Height = 1.7f;

        private const float PositionDamping = 0.8f;
        private const float RotationDamping = 1.8f;

        private const float CutsceneTime = 3.5f;

        [Dependency] GameController _gameController;
        [Dependency] WeaponDispatcher _weaponDispatcher;
        [Dependency] MainContext _mainContext;
        [Dependency] CameraStack _cameraStack;
        [Dependency] Camera _mainCamera;
        [Dependency] IngameHUD _hud;

        [SerializeField] Camera _cutsceneCameraPrefab;
        private Camera _cutsceneCamera;

        private Transform _player;
        private Transform _hostage;
        private Transform _monster;

        /// <summary>
        /// This is an instance field, so shortening it in StartCutscene carries over to any later
        /// call on the same component.
        /// </summary>
        private Vector3 PositionOffset = new Vector3(0, 1.25f, -5f);

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public void StartCutscene(Transform monster)
        {
            // Player and hostage are found by tag, and the monster is followed through its ragdoll
            // pelvis.
            _player = GameObject.FindGameObjectWithTag("Player").transform;
            _hostage = GameObject.FindGameObjectWithTag("Hostage").transform;
            _monster = monster.GetComponent<RagdollControl>().Pelvis;

            _hud.SetHudEnabled(false);
            var weapon = _weaponDispatcher.ActiveWeapon as ProjectileWeapon;
            weapon.SetScopeMode(false);

            _cutsceneCamera = (Camera)GameObject.Instantiate(_cutsceneCameraPrefab);
            // The camera starts at the player's eye height with the main camera's rotation and
            // FOV, so the cut looks continuous.
            _cutsceneCamera.transform.position = StartPosition;
            _cutsceneCamera.transform.rotation = _mainCamera.transform.rotation;
            _cutsceneCamera.fieldOfView = _mainCamera.fieldOfView;

            var pointGo = new GameObject("CutsceneTargetPoint");
            pointGo.transform.position = TargetPosition - Vector3.up * PositionDamping;
            // A helper point faces from the player's eye toward the hostage's eye. It serves as
            // both the position target and one of the look targets.
            pointGo.transform.forward = Vector3.Normalize(TargetPosition - StartPosition);

            var distance = Vector3.Distance(_player.position, pointGo.transform.position) - 0.5f;
            // The camera offset is shortened to fit between the player and the point. Example: a
            // distance of 3.5 gives 3.0, which is less than |(0, 1.25, -5)| ≈ 5.15, so the offset
            // is scaled to length 3.
            if(distance < PositionOffset.magnitude)
            {
                PositionOffset = PositionOffset.normalized * distance;
            }

            //Cache follow target to be able to change it
            FollowTarget follow = _cutsceneCamera.GetComponent<FollowTarget>();
            follow.LookTarget = new[] { pointGo.transform, _monster };
            follow.PositionTarget = pointGo.transform;
            follow.PositionDamping = PositionDamping;
            follow.LookDamping = RotationDamping; 
            follow.Offset = PositionOffset; 

            _cameraStack.Push(_cutsceneCamera);

            _mainCamera.gameObject.SetActive(false);
            if(Hostage.Inst != null)
            {
                Hostage.Inst.SetUnderAttack(_monster);
            }
            StartCoroutine(ProcessCutscene());
        }

        IEnumerator ProcessCutscene()
        {
            var time = 0f;
            // Unscaled delta time keeps the 3.5 s length independent of any slowed timescale.
            while(time < CutsceneTime)
            {
                yield return new WaitForEndOfFrame();
                time += Time.unscaledDeltaTime;
            }
            FinishCutscene();
        }

        void FinishCutscene()
        {
            // The camera is popped before the death event, and the restart offer comes last.
            _cameraStack.Pop();

            _gameController.OnHostageDeath();

            ShowRestartWindow();
        }

        void ShowRestartWindow()
        {
            var missionModel = _mainContext.GetComponent<MissionModel>();
            missionModel.RestartProposition();
        }

        private Vector3 StartPosition{ get { return _player.position + Vector3.up * Height; } }
        private Vector3 TargetPosition { get { return _hostage.position + Vector3.up * Height; } }

    }
}
