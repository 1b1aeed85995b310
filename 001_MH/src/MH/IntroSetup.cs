/*
 * Shows the pre-mission intro scene only in the Location game state and hides it once the mission
 * starts; it also hands its GameObject to MissionModel as introSetup.
 */
using UnityDI;
using UnityEngine;

namespace MH {
    public class IntroSetup : MonoBehaviour {
        [Dependency]
        private GameController _gameController;

        public Camera Camera { get; private set; }

        private void Awake() {
            if(Evtedor.GameStateManager.GameState != Evtedor.GameState.Location) {
                gameObject.SetActive(false);
                return;
            }

            Camera = GetComponentInChildren<Camera>();
        }

        /// <summary>
        /// Unity does not call Start on an object that Awake deactivated, so injection and the
        /// mission-start subscription happen only in the Location state.
        /// </summary>
        private void Start() {
            ContainerHolder.Container.BuildUp(this);

            var missionModel = FindObjectOfType<MissionModel>();
            missionModel.introSetup = gameObject;

            _gameController.OnMissionStarted += OnMissionStarted;
        }

        public void DisableIntroMonsters()
        {
            var all = gameObject.GetComponentsInChildren<IntroSpawnPoint>();
            foreach (var t in all)
            {
                t.gameObject.SetActive(false);
            }
        }

        private void OnDestroy() {
            // Still null when Start never ran, in which case there is nothing to unsubscribe.
            if(_gameController != null) {
                _gameController.OnMissionStarted -= OnMissionStarted;
            }
        }

        private void OnMissionStarted() {
            gameObject.SetActive(false);
        }
    }
}
