/*
 * Reading and setting a UI rect's size as one value.
 */
using UnityEngine;

public static partial class RectTransformExtensions
{
    /// <summary>
    /// Reads rect, so the value is in the rect's local units and unscaled; GetScaledWidth applies
    /// lossyScale.
    /// </summary>
    public static float GetWidth(this RectTransform transform)
    {
        return transform.rect.width;
    }

    public static float GetHeight(this RectTransform transform)
    {
        return transform.rect.height;
    }

    public static Vector2 GetSize(this RectTransform transform)
    {
        return transform.rect.size;
    }

    /// <summary>
    /// Goes through SetWidth then SetHeight, which resize along each axis with the current anchors,
    /// so a stretched rect gets this size too.
    /// </summary>
    public static void SetSize(this RectTransform transform, Vector2 size)
    {
        transform.SetWidth(size.x);
        transform.SetHeight(size.y);
    }
}
