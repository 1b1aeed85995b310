/*
 * Player look input settings: whether in-mission input is on, and the touch and mouse
 * sensitivities. The touch sensitivity is kept in PlayerPrefs under "TouchSensivity".
 */
using UnityEngine;

namespace MH
{
    public class GameInput
    {
        public bool Enabled { get; set; }

        public float TouchSensivityX { get; set; }
        public float TouchSensivityY { get; set; }
        public float MouseSensivityX { get; set; }
        public float MouseSensivityY { get; set; }

        public GameInput()
        {
            TouchSensivityX = PlayerPrefs.GetFloat("TouchSensivity", 1f);
            TouchSensivityY = TouchSensivityX;
            MouseSensivityX = 1f;
            MouseSensivityY = 1f;
        }
    }
}
