/*
 * Links a ragdoll clone back to its RagdollControl, so a clone bone can be mapped to the animated
 * view bone.
 */
using UnityEngine;

namespace MH
{
	public class RagdollRef : MonoBehaviour {

		RagdollControl _ragdollControl;

		public RagdollRef Init(RagdollControl r) {
			_ragdollControl = r;
			return this;
		}

		public Transform ViewRoot {
			get {
				return _ragdollControl.transform;
			}
		}

		public Transform ViewBone(Transform ragdollBone) {
			return _ragdollControl.ViewBone(ragdollBone);
		}
	}
}
