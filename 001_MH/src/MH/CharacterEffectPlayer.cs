/*
 * Plays named effect prefabs on a character and pools their instances per id. StartEffect reuses
 * an inactive instance or creates one under the named bone or the modal canvas, and schedules a
 * timed stop when stopTime is positive. Reset, which also runs on destroy, destroys every pooled
 * instance, including those outside the character's hierarchy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MH
{
	public class CharacterEffectPlayer : MonoBehaviour, IReusable
	{
		[Serializable]
		public class Effect
		{
			public string id;
			public string boneName;
			public GameObject effectPrefab;
			public bool playAtStart;
			public float stopTime;
			/// <summary>
			/// Seconds the object stays active after its particles stop, which lets already emitted
			/// particles finish.
			/// </summary>
			public float activeAfterStopTime = 2f;
		}

		public Effect[] effects;

		Dictionary<string, List<GameObject>> _pool;

		/// <summary>
		/// Время вызова StartEffect. Нужно чтобы запретить вызывать эффекты в один момент времени
		/// </summary>
		float _lastCallTime;

		protected void Start()
		{
			_pool = new Dictionary<string, List<GameObject>>();

			foreach (var item in effects) {
				if (item.playAtStart) {
					_lastCallTime = float.NaN;
					StartEffect(item.id);
				}
			}	
		}
		void OnDestroy()
		{
			Reset();
		}

		public void StartEffect(string id)
		{
			// Only calls at the same Time.time are rejected; calls dropped at quality level 0 do
			// not update the timestamp.
			if (Time.time == _lastCallTime) {
				return;
			}

			if (QualityManager.instance.QualityLevel == 0) {
				// not show effects in low quality
				return;
			}

			var effect = effects.FirstOrDefault(e => e.id == id);
			if (effect != null) {
				var effectGo = GetEffect(effect);

				// With a stopTime of 0 or less the instance stays active, so every later call
				// creates another one.
				if(effect.stopTime > 0)
				{
					StartCoroutine(StopEffect(effect, effectGo));
				}
			}
			_lastCallTime = Time.time;
		}

		GameObject GetEffect(Effect effect)
		{
			GameObject go = null;
			// Either found existing inactive effect to reuse or create new one ...
			if (_pool.ContainsKey(effect.id)) {
				// A reused instance keeps the parent it was created with.
				go = _pool[effect.id].FirstOrDefault(e => !e.activeInHierarchy);
				if (go != null) {
					go.SetActive(true);
					return go;
				}
			}

			go = Instantiate(effect.effectPrefab) as GameObject;
			if (!string.IsNullOrEmpty(effect.boneName)) {
				// attach to character
				var parent = transform.FindChildInHierarchy(effect.boneName);
				go.transform.SetParent(parent, false);
			}
			else if (go.GetComponent<RectTransform>() != null) {
				// GUI elements must be in canvas
				go.transform.SetParent(GameObject.FindGameObjectWithTag("ModalCanvas").transform, false);
			}

			// Place into pool;
			if (!_pool.ContainsKey(effect.id)) {
				_pool[effect.id] = new List<GameObject>();
			}
			_pool[effect.id].Add(go);
			return go;
		}

		IEnumerator StopEffect(Effect effect, GameObject effectGo)
		{
			yield return new WaitForSeconds(effect.stopTime);
			var particles = effectGo.GetComponent<ParticleSystem>();
			if (particles != null) {
				particles.Stop();
				yield return new WaitForSeconds(effect.activeAfterStopTime);
			}
			// Without a ParticleSystem the object is deactivated right after stopTime;
			// deactivation returns it to the pool.
			effectGo.SetActive(false);
		}

		public void Reset()
		{
            if (_pool == null)
            {
                return;
            }
			StopAllCoroutines();
			// destroy all effects
			foreach (var goList in _pool) {
				foreach (var go in goList.Value) {
					DestroyImmediate(go);
				}
			}
			_pool.Clear();
		}
	}
}
