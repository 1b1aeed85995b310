/*
 * Keeps the menu camera rig active only in the Menu and GlobalMap states; Awake caches the child
 * camera before Start may deactivate the object.
 */
using UnityEngine;

namespace MH {
    public class MainMenuSetup : MonoBehaviour {

        public Camera Camera { get; private set; }

        private void Awake() {
            Camera = GetComponentInChildren<Camera>();
        }
        
        private void Start() {
            CheckState();
        }

        private void CheckState() {
            gameObject.SetActive(Evtedor.GameStateManager.GameState == Evtedor.GameState.Menu || Evtedor.GameStateManager.GameState == Evtedor.GameState.GlobalMap);
        }
    }
}
