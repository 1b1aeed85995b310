/*
 * Each frame sets emission to the rate read at Start times Rate from the nearest BreathLocator
 * above it.
 */
using UnityEngine;

namespace MH
{
	public class BreathSfx : MonoBehaviour 
	{
		ParticleSystem _particles;
		float _defaultEmissionRate;

		BreathLocator _breathLocator;

		// Use this for initialization
		void Start () 
		{
			_particles = GetComponent<ParticleSystem>();
			_breathLocator = gameObject.GetComponentInParentHierarchy<BreathLocator>();
			if(_breathLocator == null)
			{
				Debug.LogError("Can't find animator in the root object");
				enabled = false;
				return;
			}
			_defaultEmissionRate = _particles.emissionRate;
		}
		
		// Update is called once per frame
		void Update () {
			// Rate 0.5 halves a default of 20 to 10; Rate starts at 0, so nothing emits until it
			// is set.
			_particles.emissionRate = _defaultEmissionRate * _breathLocator.Rate;
		}
	}
}
