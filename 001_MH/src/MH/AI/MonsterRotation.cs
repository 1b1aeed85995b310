/*
 * Turns a moving monster to face its travel direction and banks it into turns; this runs in
 * LateUpdate, after movement, and not while bullet time is paused. Roll comes from the yaw rate
 * since the last stored frame, is eased with Lerp, and the result is blended in with Slerp.
 */
using System.Linq;
using UnityEngine;

namespace MH.AI
{
    public class MonsterRotation : MonoBehaviour
    {
        private const float MaxRollAngle = 60f;

        private RagdollControl.TransformFrame _prevFrame;
        private float _preRollEuler;

        public void DestroyComponent()
        {
            Destroy(this);
        }

		private void Start()
		{
	        Init();
		}

        private void OnEnable()
        {
            Init();
        }

	    /// <summary>
	    /// Start and OnEnable both reset roll, so a re-enabled monster starts level.
	    /// </summary>
	    private void Init()
	    {
	        _preRollEuler = 0;
		}

	    private void LateUpdate()
	    {
	        if (BulletTime.IsPaused)
	        {
	            return;
	        }

            transform.rotation = AddRollRotation();
	    }

        private Quaternion AddRollRotation()
        {
		    // uninity can return NaN from Mathf.Lerp
            if (float.IsNaN(_preRollEuler))
            {
                _preRollEuler = 0;
            }

            var velocity = transform.position - _prevFrame.Position;

            // stop rotation if zero
            if (Mathf.Approximately(0f, velocity.sqrMagnitude))
            {
                // The stored frame is not updated here, so the next movement is measured from the
                // last frame in which the monster moved.
                return transform.rotation;
            }

            var deltaRot        = QuaternionExtensions.AngleAxis(MathExtensions.Diff(transform.rotation, _prevFrame.Rotation));
		    var angularVelocity = deltaRot / Time.deltaTime;
			var angleDelta      = (transform.worldToLocalMatrix * angularVelocity).y;

			// calculate roll angle
			var roll = Mathf.Clamp(angleDelta * (2.0f), -MaxRollAngle, MaxRollAngle);
		    // Roll is twice the local yaw rate, limited to ±60: a rate of 45 asks for 90 and is
		    // held at 60. Lerp by deltaTime then moves only that fraction of the way, about 1/60
		    // at 60 fps.
		    roll     = Mathf.Lerp(_preRollEuler, roll, Time.deltaTime);

			// uninity can return NaN from Mathf.Lerp
			if (float.IsNaN(roll))
			{
				roll = 0;
			}

		    if (velocity == Vector3.zero)
		    {
			    return transform.rotation;
		    }

            // yaw/pitch by velocity
            var yaw   = Quaternion.LookRotation(velocity, Vector3.up);
            var pitch = Quaternion.AngleAxis(roll, Vector3.forward);

		    _preRollEuler = roll;
		    _prevFrame.Position = transform.position;
		    _prevFrame.Rotation = transform.rotation;
            
			// At 60 fps the factor is about 0.083, so the rotation approaches its target over
			// several frames.
			var q = Quaternion.Slerp(transform.rotation, yaw * pitch, Time.smoothDeltaTime * 5);

            return q;
        }
	}
}
