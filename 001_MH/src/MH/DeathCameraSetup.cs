/*
 * The player's rig for the death scene, wired in the scene: the main camera and the mount it moves
 * to, the dying arms, the quad that shows the frozen level, and the cameras that draw the level,
 * the monster and the weapon.
 */
using UnityEngine;

namespace MH
{
    public class DeathCameraSetup : MonoBehaviour
    {
        public Transform MainCamera;
        public Transform CameraMount;
        public GameObject DeathArmsRoot;
        public GameObject LevelQuad;
        public Camera LevelCamera;
        public Camera CharachterCamera;
        public Camera WeaponCamera;
    }
}
