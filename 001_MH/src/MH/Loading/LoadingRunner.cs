/*
 * The object that runs the loading steps' coroutines; it is kept across scene loads. As a scene
 * loads, before any of its scripts' Start, it registers the location's components the scene holds,
 * so that they find each other when they build themselves up.
 */
using UnityEngine;

namespace MH
{
    public class LoadingRunner : MonoBehaviour
    {
        private void OnLevelWasLoaded(int level)
        {
            InitSpawnerTask.RegisterLocation();
        }
    }
}
