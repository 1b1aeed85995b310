/*
 * Puts skinned meshes onto another skeleton: each source renderer gets a copy under the target
 * whose bones are the target's bones of the same names. AddMesh dresses a weapon's arms in the
 * gloves; MergeMeshes moves a weapon's meshes onto the death-scene arms.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SkinnedMeshCombiner
{
    public static void AddMesh(GameObject gloves, GameObject weapon)
    {
        MergeMeshes(new List<SkinnedMeshRenderer>(gloves.GetComponentsInChildren<SkinnedMeshRenderer>(true)), weapon);
    }

    public static void MergeMeshes(List<SkinnedMeshRenderer> meshes, GameObject target)
    {
        var targetRoot = target.transform;
        foreach (var source in meshes)
        {
            if (source == null)
            {
                continue;
            }
            var copy = new GameObject(source.name);
            copy.layer = target.layer;
            copy.transform.SetParent(targetRoot, false);

            var renderer = copy.AddComponent<SkinnedMeshRenderer>();
            renderer.sharedMesh = source.sharedMesh;
            renderer.sharedMaterials = source.sharedMaterials;

            var bones = source.bones ?? new Transform[0];
            var mapped = new Transform[bones.Length];
            for (int i = 0; i < bones.Length; i++)
            {
                mapped[i] = bones[i] != null ? FindBone(targetRoot, bones[i].name) : null;
            }
            renderer.bones = mapped;
            renderer.rootBone = source.rootBone != null ? FindBone(targetRoot, source.rootBone.name) : targetRoot;
        }
    }

    private static Transform FindBone(Transform root, string boneName)
    {
        return root.name == boneName ? root : root.FindChildInHierarchy(boneName);
    }
}
