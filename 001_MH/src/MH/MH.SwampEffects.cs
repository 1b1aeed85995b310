/*
 * When a DamageController on the same object reports death, stops StartEffect and plays
 * DeathEffect; with no controller, nothing happens.
 */
using UnityEngine;
using MH.WeaponSystem;

namespace MH
{
	public class SwampEffects : MonoBehaviour
	{
		public ParticleSystem StartEffect;
		public ParticleSystem DeathEffect;

		DamageController _damageController;

		void Start()
		{
			_damageController = GetComponent<DamageController>();
			if(_damageController != null)
			{
				_damageController.OnDeath += OnDeath;
			}
		}

		private void OnDeath()
		{
			StartEffect.Stop();
			DeathEffect.Play();
		}
	}
}
