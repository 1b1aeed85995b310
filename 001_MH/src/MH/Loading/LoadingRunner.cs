/*
 * The object that runs the loading steps' coroutines; it is kept across scene loads. As a location
 * scene loads, before any of its scripts' Start, it registers the location's components, so that
 * they find each other when they build themselves up.
 */
using UnityEngine;

namespace MH
{
    public class LoadingRunner : MonoBehaviour
    {
        private void OnLevelWasLoaded(int level)
        {
            if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Location)
            {
                InitSpawnerTask.RegisterLocation();
            }
        }
    }
}
