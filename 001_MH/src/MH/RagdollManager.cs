/*
 * Parents every ragdoll clone under this object and, at most once per frame, asks each enabled,
 * still-animated RagdollControl to snap its clone to the view pose in its next LateUpdate.
 */
using System.Collections.Generic;
using MH.WeaponSystem;
using UnityEngine;

namespace MH
{
	public class RagdollManager : MonoBehaviour {

		int _lastUpdatedFrame;

		List<RagdollControl> _ragdolls = new List<RagdollControl>();

	    public void UpdateRagdollPoses()
	    {
	        // Repeated calls within one frame return here via the frame count.
	        if (_lastUpdatedFrame == Time.frameCount) return;

	        for (int i = 0; i < _ragdolls.Count; i++)
	        {
	            var ragdoll = _ragdolls[i];
	            if (ragdoll.enabled && ragdoll.State == RagdollControl.ControlStateEnum.Animated)
	            {
	                ragdoll.UpdateRagdollRequest();
	            }
	        }
	        _lastUpdatedFrame = Time.frameCount;
	    }

		public void Add(RagdollControl r) {
			_ragdolls.Add(r);
			r.RagdollRoot.SetParent(transform, true);
		}

		void OnDestroy() {
			_ragdolls.Clear();
		}
	}
}
