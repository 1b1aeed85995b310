/*
 * Orders a shot's ray hits from nearest to farthest.
 */
using System.Linq;
using UnityEngine;

namespace MH.WeaponSystem
{
    public static class RaycastHitExtensions
    {
        public static RaycastResult[] GetSortedRaycastHits(this RaycastHit[] hits)
        {
            return hits.Where(h => h.collider != null)
                       .Select(h => new RaycastResult(h))
                       .OrderBy(r => r.distance)
                       .ToArray();
        }
    }
}
