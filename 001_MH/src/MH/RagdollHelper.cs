/*
 * Turns a character into a free ragdoll at Start: the first rigidbody without a CharacterJoint
 * gets a FixedJoint, every body takes the serialized gravity setting, and any Animator loses its
 * controller so animation stops driving the bones.
 */
using System.Linq;

using UnityEngine;

namespace MH
{
	public class RagdollHelper : MonoBehaviour 
	{
		Rigidbody[] _rigidBodies;
		Animator _animator;

		[SerializeField]
		bool _useGravity;
		
		void Start () {
			_rigidBodies = GetComponentsInChildren<Rigidbody>();
			_animator = GetComponent<Animator> ();

			var mainBone = _rigidBodies.FirstOrDefault(rg => rg.GetComponent<CharacterJoint>() == null);
			if (mainBone)
			{
				mainBone.gameObject.AddComponent<FixedJoint>() ;
			}

			foreach (var rigidBody in _rigidBodies) {
				rigidBody.useGravity = _useGravity;
			}

			if (_animator)
			{
				_animator.runtimeAnimatorController = null;
			}
		}
	}
}
