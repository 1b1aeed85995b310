/*
 * Drives a cutscene camera: it moves toward PositionTarget plus Offset (in the target's space
 * unless UseWorldSpaceOffset) and turns toward the middle of its LookTarget points, each with its
 * damping (higher follows faster). Runs on unscaled time so it keeps up during bullet time.
 */
using UnityEngine;

namespace MH
{
    public class FollowTarget : MonoBehaviour
    {
        public Transform[] LookTarget;
        public Transform PositionTarget;
        public float PositionDamping = 5f;
        public float LookDamping = 5f;
        public Vector3 Offset;
        public bool UseWorldSpaceOffset;

        private void LateUpdate()
        {
            var dt = Time.unscaledDeltaTime;
            if (PositionTarget != null)
            {
                var goal = UseWorldSpaceOffset
                    ? PositionTarget.position + Offset
                    : PositionTarget.TransformPoint(Offset);
                transform.position = Vector3.Lerp(transform.position, goal, Mathf.Clamp01(PositionDamping * dt));
            }
            if (LookTarget != null && LookTarget.Length > 0)
            {
                var center = Vector3.zero;
                var count = 0;
                foreach (var target in LookTarget)
                {
                    if (target != null)
                    {
                        center += target.position;
                        count++;
                    }
                }
                if (count > 0 && (center / count - transform.position).sqrMagnitude > 0f)
                {
                    var look = Quaternion.LookRotation(center / count - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, look, Mathf.Clamp01(LookDamping * dt));
                }
            }
        }
    }
}
