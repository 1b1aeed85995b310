/*
 * The elf-vision switch: setting State raises OnToggle when it changes, and monsters then swap
 * their materials to the monsterElfVision shader and show their organs.
 */
using System;
using UnityEngine;

namespace MH
{
    public class ElfVisionCamera : MonoBehaviour
    {
        public Shader monsterElfVision;

        private bool _state;

        public event Action<bool> OnToggle = s => { };

        public bool State
        {
            get { return _state; }
            set
            {
                if (_state == value)
                {
                    return;
                }
                _state = value;
                OnToggle(_state);
            }
        }
    }
}
