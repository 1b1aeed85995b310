/*
 * The rotation between two orientations.
 */
using UnityEngine;

public static class MathExtensions
{
    /// <summary>
    /// The rotation that turns b into a: a.Diff(b) * b == a.
    /// </summary>
    public static Quaternion Diff(this Quaternion a, Quaternion b)
    {
        return a * Quaternion.Inverse(b);
    }
}
