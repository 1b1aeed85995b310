/*
 * Base for character sound components: plays footstep sounds chosen by the physic material under
 * the character, using a lookup supplied by dependency injection.
 */
using UnityEngine;
using UnityDI;

namespace MH
{
    public class CharacterSoundSystem : MonoBehaviour
    {    
        [Dependency]
        protected PhysMaterialDataHolder _materialDataHolder;
        protected Transform _transformCache;        

        protected virtual void Start()
        {
            // Fills _materialDataHolder, so overrides must call base.Start before any step sound
            // can play.
            ContainerHolder.Container.BuildUp(this);
            _transformCache = transform;

        }
        protected void PlayStepSound(PhysicMaterial material, float volume = 1f)
        {
            string stepSound = GetGroundStepSoundName(material);

            if (!string.IsNullOrEmpty(stepSound))
            {
                MasterAudio.PlaySound3DFollowTransform(stepSound, _transformCache, volume);
            }        
        }

        /// <summary>
        /// Logs an error and returns null when the holder has no step sound for the material, and
        /// PlayStepSound then plays nothing.
        /// </summary>
        string GetGroundStepSoundName(PhysicMaterial material)
        { 
            var stepSound = _materialDataHolder.GetStepSoundName(material);

            if (stepSound != null)
            {
                return stepSound;
            }

            Debug.LogError(name + ": No valid ground under the character, can't play step sound");

            return null;
        }
    }
}
