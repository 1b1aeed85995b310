/*
 * Keeps a single pause flag, mirrors it into BulletTime.IsPaused and notifies listeners only when
 * the value actually changes.
 */
using System;
using UnityEngine;

namespace MH
{
    using WeaponSystem;

    public class GamePause : MonoBehaviour
    {
        public Action<bool> OnPauseToggled = (b) => { };

        public bool IsPaused { get; private set; }

        public void SetPause(bool state)
        {
            
            // Setting the same state twice returns early, so OnPauseToggled never fires for a
            // repeated request.
            if (IsPaused == state)
            {
                return;
            }

            IsPaused = state;
            BulletTime.IsPaused = state;
            
            OnPauseToggled(state);
        }
    }

}
