/*
 * One ray hit kept for the shot resolution: what was hit, where, and how far from the ray's
 * origin.
 */
using UnityEngine;

namespace MH.WeaponSystem
{
    public class RaycastResult
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public RaycastResult(RaycastHit hit)
        {
            collider = hit.collider;
            point = hit.point;
            distance = hit.distance;
        }
    }
}
