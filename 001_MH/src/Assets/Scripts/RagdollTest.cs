/*
 * On wake, hands every child rigidbody to physics. Animators and Final IK limb and grounder
 * solvers are disabled so they stop posing the bones, the bodies become non-kinematic with the
 * chosen gravity, and optionally each body without a joint gets a FixedJoint.
 */
using UnityEngine;
using System.Linq;

namespace Assets.Scripts
{
	public class RagdollTest : MonoBehaviour 
	{
		[SerializeField]
		private bool _useGravity = true;

		[SerializeField]
		private bool _placeRootFixedJoint;
		
		void Awake()
		{
			var animators = GetComponentsInChildren<Animator>();
			foreach (var animator in animators)
			{
				animator.enabled = false;
			}

			var limbIks = GetComponentsInChildren<RootMotion.FinalIK.LimbIK>();
			foreach (var limbIk in limbIks)
			{
				limbIk.enabled = false;
			}
			
			var grounders = GetComponentsInChildren<RootMotion.FinalIK.Grounder>();
			foreach (var grounder in grounders)
			{
				grounder.enabled = false;
			}

			var rigidbodies = GetComponentsInChildren<Rigidbody>();
			foreach (var rigidbody in rigidbodies)
			{
				rigidbody.useGravity = _useGravity;
				rigidbody.isKinematic = false;
			}

			if (_placeRootFixedJoint)
			{
				// A FixedJoint added with no connected body ties that body to world space.
				var unjointed = GetComponentsInChildren<Rigidbody>().Where(r => !r.gameObject.GetComponent<Joint>());
				foreach (var fixedJoint in unjointed)
				{
					fixedJoint.gameObject.AddComponent<FixedJoint>();
				}
			}
		}		
	}
}
