using UnityEngine;

namespace MH
{
    using Evtedor;

    public class LevelInitializer : MonoBehaviour
    {
        /// <summary>
        /// In the Test state the "main" scene is loaded. The Location state and any other state
        /// leave the current scene as it is.
        /// </summary>
        void Start()
        {
            if(GameStateManager.GameState == GameState.Location)
            {
                return;
            }

            if(GameStateManager.GameState == GameState.Test)
            {
                Application.LoadLevel("main");
            }
        }
    }
}
