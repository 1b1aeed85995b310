/*
 * Lights a prefab's fire effects when it appears: every particle system under it starts playing.
 * Intro previews keep it enabled so their torches burn.
 */
using UnityEngine;

namespace MH
{
    public class FireStarter : MonoBehaviour
    {
        private void OnEnable()
        {
            foreach (var particles in GetComponentsInChildren<ParticleSystem>(true))
            {
                particles.Play();
            }
        }
    }
}
