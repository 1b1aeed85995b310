/*
 * Object helpers the screens use: switching a set of components' objects on or off, making a
 * prefab's copy under a parent, and destroying every child of an object.
 */
using UnityEngine;

public static partial class GameObjectExtensions
{
    public static void SetActive(Component[] components, bool value)
    {
        foreach (var component in components)
        {
            component.gameObject.SetActive(value);
        }
    }

    public static T InstantiateInParent<T>(this GameObject prefab, Transform parent) where T : Component
    {
        var copy = (GameObject)Object.Instantiate(prefab);
        copy.transform.SetParent(parent, false);
        return copy.GetComponent<T>();
    }

    public static void ClearChildren(this Component component)
    {
        var transform = component.transform;
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            var child = transform.GetChild(i).gameObject;
            child.transform.SetParent(null, false);
            Object.Destroy(child);
        }
    }

    public static void ClearChildren(this GameObject gameObject)
    {
        gameObject.transform.ClearChildren();
    }
}
