/*
 * Object helpers the mission code uses: adding a component only when missing, searching the whole
 * child or parent chain (inactive objects included), setting a layer on a whole tree, copying a
 * prefab in place or under a parent, finding a component by interface, and freeing the materials
 * and meshes that copies made before an object goes away.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class GameObjectExtensions
{
    public static T CheckAddComponent<T>(this Component component) where T : Component
    {
        return component.gameObject.CheckAddComponent<T>();
    }

    public static T CheckAddComponent<T>(this GameObject gameObject) where T : Component
    {
        var existing = gameObject.GetComponent<T>();
        return existing != null ? existing : gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Every T on the object and on all its descendants, active or not.
    /// </summary>
    public static IEnumerable<T> GetComponentsInChildHierarchy<T>(this GameObject gameObject)
    {
        return gameObject.GetComponentsInChildren<Component>(true).OfType<T>();
    }

    public static T GetComponentInChildHierarchy<T>(this GameObject gameObject, bool includeInactive) where T : Component
    {
        return gameObject.GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
    }

    /// <summary>
    /// The first T on the object or on any of its ancestors, active or not.
    /// </summary>
    public static T GetComponentInParentHierarchy<T>(this GameObject gameObject) where T : Component
    {
        return gameObject.transform.GetComponentInParentHierarchy<T>();
    }

    public static T GetComponentInParentHierarchy<T>(this Component component) where T : Component
    {
        for (var current = component.transform; current != null; current = current.parent)
        {
            var found = current.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The first descendant with the name, searched breadth-first; null when there is none.
    /// </summary>
    public static Transform FindChildInHierarchy(this Transform transform, string name)
    {
        var queue = new Queue<Transform>();
        queue.Enqueue(transform);
        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            for (int i = 0; i < current.childCount; i++)
            {
                var child = current.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                queue.Enqueue(child);
            }
        }
        return null;
    }

    public static void SetLayerRecursively(this GameObject gameObject, int layer)
    {
        gameObject.transform.SetLayerRecursively(layer);
    }

    public static void SetLayerRecursively(this Transform transform, int layer)
    {
        transform.gameObject.layer = layer;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).SetLayerRecursively(layer);
        }
    }

    public static T GetInterface<T>(this GameObject gameObject) where T : class
    {
        return gameObject.GetComponents<Component>().OfType<T>().FirstOrDefault();
    }

    public static GameObject Instantiate(this GameObject prefab)
    {
        return (GameObject)Object.Instantiate(prefab);
    }

    public static GameObject Instantiate(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return (GameObject)Object.Instantiate(prefab, position, rotation);
    }

    /// <summary>
    /// A copy of the prefab placed under the object, keeping the prefab's local placement.
    /// </summary>
    public static GameObject InstantiateAsChild(this GameObject parent, GameObject prefab)
    {
        var copy = (GameObject)Object.Instantiate(prefab);
        copy.transform.SetParent(parent.transform, false);
        return copy;
    }

    public static T InstantiateAsChild<T>(this GameObject parent, GameObject prefab) where T : Component
    {
        return parent.InstantiateAsChild(prefab).GetComponent<T>();
    }

    public static GameObject InstantiateAsChild(this Component parent, GameObject prefab)
    {
        return parent.gameObject.InstantiateAsChild(prefab);
    }

    public static T InstantiateAsChild<T>(this Component parent, GameObject prefab) where T : Component
    {
        return parent.gameObject.InstantiateAsChild<T>(prefab);
    }

    /// <summary>
    /// True once the object has been destroyed, though the reference is still held.
    /// </summary>
    public static bool WasDestroyed(this Object obj)
    {
        return obj == null;
    }

    /// <summary>
    /// Destroys the per-renderer material copies that reading renderer.materials made.
    /// </summary>
    public static void ClearMaterials(this GameObject gameObject)
    {
        foreach (var renderer in gameObject.GetComponentsInChildren<Renderer>(true))
        {
            foreach (var material in renderer.materials)
            {
                Object.Destroy(material);
            }
        }
    }

    /// <summary>
    /// Unloads the shared materials of a loaded asset, which no instance may still use.
    /// </summary>
    public static void ClearSharedMaterials(this GameObject gameObject)
    {
        foreach (var renderer in gameObject.GetComponentsInChildren<Renderer>(true))
        {
            foreach (var material in renderer.sharedMaterials)
            {
                if (material != null)
                {
                    Object.DestroyImmediate(material, true);
                }
            }
        }
    }

    public static void ClearSharedMeshes(this GameObject gameObject)
    {
        foreach (var renderer in gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true))
        {
            if (renderer.sharedMesh != null)
            {
                Object.DestroyImmediate(renderer.sharedMesh, true);
            }
        }
        foreach (var filter in gameObject.GetComponentsInChildren<MeshFilter>(true))
        {
            if (filter.sharedMesh != null)
            {
                Object.DestroyImmediate(filter.sharedMesh, true);
            }
        }
    }

    public static void DestroyWithMaterials(this GameObject gameObject)
    {
        gameObject.ClearMaterials();
        Object.Destroy(gameObject);
    }
}
