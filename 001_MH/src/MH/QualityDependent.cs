/*
 * Switches an expensive component and object on or off by comparing the QualityManager level with
 * a minimum set in the inspector. On destruction it stops the object's particle system and frees
 * its mesh and material.
 */
using UnityEngine;

namespace MH
{
    public class QualityDependent : MonoBehaviour
    {
        [SerializeField]
        private QualityManager.Quality _minQuality;

        [SerializeField]
        private Behaviour _heavyScript;	

        [SerializeField]
        private GameObject _heavyObject;

        private void Start()
        {
            Setup();
        }

        /// <summary>
        /// Start runs this once. Calling it again reapplies the current quality level.
        /// </summary>
        public void Setup()
        {
            if (_heavyScript != null)
            {
                _heavyScript.enabled = IsHighQuality;
            }

            if (_heavyObject != null)
            {
                _heavyObject.SetActive(IsHighQuality);
            }
        }

        private bool IsHighQuality
        {
            get
            {
                // Without a QualityManager instance this is false, so the heavy parts are switched
                // off.
                return QualityManager.instance ? QualityManager.instance.QualityLevel >= (int) _minQuality : false;
            }
        }

        public void OnDestroy()
        {
            if (_heavyObject != null) {
                var particles = _heavyObject.GetComponent<ParticleSystem>();
                if (particles != null) {
                    particles.Stop();
                    particles.Clear();

                    var particleRenderer = particles.renderer as ParticleSystemRenderer;
                    if (particleRenderer != null) {
                        if (particleRenderer.mesh != null) {
                            Resources.UnloadAsset(particleRenderer.mesh);
                        }
                        if (particleRenderer.sharedMaterial != null) {
                            // A name ending in "(Instance)" marks a per-renderer material copy,
                            // which is destroyed. Any other material is treated as a loaded asset
                            // and unloaded.
                            bool isRealMaterial = particleRenderer.sharedMaterial.name.EndsWith("(Instance)");
                            if (isRealMaterial) {
                                Object.Destroy(particleRenderer.sharedMaterial);
                            } else {
                                Resources.UnloadAsset(particleRenderer.sharedMaterial);
                            }
                        }
                    }
                }
            }
        }
    }
}
