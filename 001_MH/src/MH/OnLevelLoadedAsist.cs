/*
 * Survives one scene load, runs OnLevelLoadedEvent when the next level finishes loading, then
 * destroys itself, so it fires only once.
 */
using System;
using UnityEngine;

namespace MH
{
    public class OnLevelLoadedAsist : MonoBehaviour
    {
        public Action OnLevelLoadedEvent = () => { };

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        private void OnLevelWasLoaded(int levelIndex)
        {
            OnLevelLoadedEvent();

            Destroy(gameObject);
        }
    }
}
