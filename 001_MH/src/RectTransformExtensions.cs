/*
 * Size and placement helpers for UI rects, in the parent's local units: width and height (set
 * along the rect's own axes whatever its anchors), the width as scaled on screen, placing the
 * lower-left corner, and resetting the scale that reparenting may leave.
 */
using UnityEngine;

public static partial class RectTransformExtensions
{
    public static void SetWidth(this RectTransform transform, float width)
    {
        transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
    }

    public static void SetHeight(this RectTransform transform, float height)
    {
        transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }

    public static float GetScaledWidth(this RectTransform transform)
    {
        return transform.rect.width * transform.lossyScale.x;
    }

    /// <summary>
    /// Moves the rect so that its lower-left corner sits at the point, in the parent's local
    /// space.
    /// </summary>
    public static void SetLeftBottomPosition(this RectTransform transform, Vector2 position)
    {
        var rect = transform.rect;
        transform.localPosition = new Vector3(
            position.x + transform.pivot.x * rect.width,
            position.y + transform.pivot.y * rect.height,
            transform.localPosition.z);
    }

    public static void SetDefaultScale(this RectTransform transform)
    {
        transform.localScale = Vector3.one;
    }
}
