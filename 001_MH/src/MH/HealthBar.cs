/*
 * Sets the inherited WorldOffset so the bar sits above a mesh. The offset is the height of the
 * mesh bounds plus an optional 2D tweak from the inspector table, matched by shared mesh. A height
 * of 1.8 with a table entry of (0, 0.2) gives (0, 2.0, 0). An unmatched mesh gets the height
 * alone.
 */
using System;
using System.Linq;
using UnityEngine;

namespace MH
{
    public class HealthBar : AlignToWorldObject
    {
        [Serializable]
        public class MeshToOffset
        {
            public Mesh Mesh;
            public Vector2 Offset;
        }
        [SerializeField]
        private MeshToOffset[] _offsets;
        
        public void SetupOffset(SkinnedMeshRenderer skinnedMesh)
        {
            var offset = _offsets.FirstOrDefault(m => m.Mesh == skinnedMesh.sharedMesh);
            var offsetV3 = new Vector3(0, skinnedMesh.bounds.max.y - skinnedMesh.bounds.min.y, 0);
            if (offset != null)
            {
                offsetV3 += (Vector3)offset.Offset;
            }
            WorldOffset = offsetV3;
        }
    }
}
