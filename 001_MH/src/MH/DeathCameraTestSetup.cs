/*
 * Stages a monster kill scene in front of the death camera. Awake adds a legacy Animation to the
 * parent monster, places it ahead of the camera and loads the monster and player death clips. The
 * "jump" state's start drives three listeners: LerpToTarget moves the monster onto the camera, a
 * DOTween turns the camera toward the head, and TimeScaler slows time. When the state ends
 * everything is undone and the arms play their death trigger. A coroutine plays "pre", "jump" and
 * "fatality" in order.
 */
using System;
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System.Linq;

namespace MH
{
	public class DeathCameraTestSetup : MonoBehaviour
	{
		[SerializeField, Range(0, 10)]
		float _delta;
		[SerializeField, Range(1, 5)]
		float _timeScaleLength;

		public AnimationClip PlayerDeathClip;
		public AnimationClip[] MonsterClips;

		TimeScaler _timeScaler;

		void Awake()
		{
			var camT = FindObjectOfType<DeathCamera>().transform;
			var monster = transform.parent;

			var monsterLegacy = monster.gameObject.AddComponent<Animation>();
			monsterLegacy.playAutomatically = false;

			// The monster stands ahead of the camera by the magnitude of the slot-to-monster
			// offset after OverrideAtIndex(1, 0), plus _delta; a magnitude of 1.5 with _delta 2
			// gives 3.5 units. Only x and z are used, so the monster keeps its height.
			var targetPos = camT.position + camT.forward*(_delta + (transform.position - monsterLegacy.transform.position).OverrideAtIndex(1, 0).magnitude);
			monsterLegacy.transform.position = new Vector3(targetPos.x, monsterLegacy.transform.position.y, targetPos.z);

			var cam = FindObjectOfType<Camera>().transform;

			// FirstOrDefault gives null when no child name matches.
			var head = monsterLegacy.GetComponentsInChildren<Transform>().FirstOrDefault(tt => tt.name.Contains("Head") || tt.name.Contains("Bone033"));

			Animator armsAnimator = camT.GetComponentInChildren<Animator>();
			ReplaceClips(monsterLegacy, armsAnimator);

			var state = monsterLegacy.gameObject.AddComponent<MecanimStateEvent>().Init("jump");
			// Moves and turns the monster so this slot ends on the camera, over the length passed
			// when the jump starts.
			var repos = monsterLegacy.gameObject.AddComponent<LerpToTarget>().Init(camT, transform).InitReposition().InitRotation();
			state.OnStart += repos.OnStart;

			var initCamRotation = cam.localRotation;

			Tweener t = null;
			// Each tween step aims the camera at the head, then keeps only fraction a of that turn
			// from the starting rotation, so the view eases in over a third of the given length.
			Action<float> fromCurrentToResult = f =>
			                                    {
				                                    t = DOTween.To(a =>
				                                                   {
					                                                   cam.LookAt(head);
					                                                   cam.localRotation = Progress(initCamRotation, cam.localRotation, a);
				                                                   }, 0, 1, f/3f);
			                                    };
			state.OnStart += fromCurrentToResult;
			_timeScaler = monsterLegacy.gameObject.AddComponent<TimeScaler>();
			state.OnStart += OnJumpStateOnOnStart;
			Action resetCam = null;
			// Declared before assignment so the lambda can unsubscribe itself; it kills the camera
			// tween, restores the camera and destroys the TimeScaler, whose OnDestroy resets the
			// time scale.
			resetCam = () =>
			           {
				           state.OnStart -= OnJumpStateOnOnStart;
				           state.OnEnd -= resetCam;
				           if(t != null) t.Kill();
				           cam.localRotation = initCamRotation;
				           armsAnimator.SetTrigger("DeadTrigger");
				           Destroy(_timeScaler);
			           };
			state.OnEnd += resetCam;

			StartCoroutine(Test(monsterLegacy));
		}

		private IEnumerator Test(Animation legacy)
		{
			// Each state runs to its full length (exit time 1) with no crossfade before the next
			// begins.
			var currentState = legacy.PlayState("pre", true, 0f, 1f);

			while(currentState.MoveNext())
			{
				yield return null;
			}

			currentState = legacy.PlayState("jump", true, 0f, 1f);

			while(currentState.MoveNext())
			{
				yield return null;
			}

			currentState = legacy.PlayState("fatality", true, 0f, 1f);

			while(currentState.MoveNext())
			{
				yield return null;
			}
		}
		
		/// <summary>
		/// Takes the angle and axis of from.Diff(to) and applies progress01 of that angle on top of
		/// from; a 90 degree difference at 0.5 turns 45 degrees.
		/// </summary>
		private static Quaternion Progress(Quaternion from, Quaternion to, float progress01)
		{
			float angle;
			Vector3 axis; 
			(from.Diff(to)).ToAngleAxis(out angle, out axis);
			return Quaternion.AngleAxis(angle * progress01, axis) * from;
		}

		private void OnJumpStateOnOnStart(float t)
		{
			_timeScaler.OnStart(t, _timeScaleLength);
		}

		/// <summary>
		/// Clips are added under their asset names, and Test looks states up by name, so the clips
		/// must be named "pre", "jump" and "fatality".
		/// </summary>
		private void ReplaceClips(Animation monsterLegacy, Animator arms)
		{
			foreach(var animationClip in MonsterClips)
			{
				monsterLegacy.AddClip(animationClip, animationClip.name);
			}
			arms.ReplaceClip(PlayerDeathClip);
		}
	}
}
