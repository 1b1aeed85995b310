/*
 * Plays the player's footsteps every half second of movement, taking the sound from the physic
 * material of whatever a short downward ray hits.
 */
using UnityEngine;
using UnityDI;

namespace MH
{
    [RequireComponent(typeof(MovementController))]
    public class PlayerSoundSystem : CharacterSoundSystem
    {
        MovementController _movementController;

        float _stepTimer;

        protected override void Start()
        {
            base.Start();
            _movementController = GetComponent<MovementController>();
        }


        void Update()
        {
            if (_movementController.IsMoving)
            {
                _stepTimer += Time.deltaTime;
                // The timer keeps its value when movement stops, and any overshoot is dropped on
                // reset, so at 60 fps a step plays about every 30 frames.
                if (_stepTimer >= 0.5f)
                {
                    _stepTimer = 0f;
                    PlayStepSound(GetMaterialsUnder());
                }
            }
        }

        PhysicMaterial GetMaterialsUnder()
        {
            RaycastHit hitInfo;
            
            // The ray starts one unit above the player and reaches 3 units below it, on the
            // default raycast layers.
            if (Physics.Raycast(_transformCache.position + transform.up, -transform.up, out hitInfo, 4f))
            {
                return hitInfo.collider.sharedMaterial;
            }
            Debug.LogError("No valid ground under the player, can't play step sound");
            return null;
        }
    }
}
