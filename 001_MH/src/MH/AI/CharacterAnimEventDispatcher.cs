/*
 * Receives a monster's legacy animation events and re-raises them as C# events; the "FootStep"
 * event drives the step sounds.
 */
using System;
using UnityEngine;

namespace MH.AI
{
    public class CharacterAnimEventDispatcher : MonoBehaviour
    {
        public event Action OnFootStep = () => { };

        /// <summary>
        /// Called by name from a footstep animation event.
        /// </summary>
        public void FootStep()
        {
            OnFootStep();
        }
    }
}
