/*
 * Replays the first child particle system every loopTime seconds while it is active, optionally
 * counting unscaled time so that slow motion does not stretch the interval.
 */
using UnityEngine;

namespace MH
{
	public class EffectLoop : MonoBehaviour
	{
		public float loopTime = 1;
		public bool ignoreTimeScale = false;
		float time;

		ParticleSystem effect;

		// Use this for initialization
		void Start()
		{
			effect = GetComponentInChildren<ParticleSystem>();
		}

		// Update is called once per frame
		void Update()
		{
			if (effect.gameObject.activeInHierarchy) {
				time += (ignoreTimeScale) ? Time.unscaledDeltaTime : Time.deltaTime;

				if (time >= loopTime) {
					effect.Play();
					time = 0f;
				}
			}
		}
	}
}
