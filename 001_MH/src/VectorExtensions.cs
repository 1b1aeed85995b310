/*
 * Vector helpers: an approximate comparison, Euler angles brought into -180..180, one component
 * replaced, and the sum of a sequence.
 */
using System.Collections.Generic;
using UnityEngine;

public static class VectorExtensions
{
    public static bool Approximately(this Vector3 a, Vector3 b)
    {
        return Mathf.Approximately(a.x, b.x) && Mathf.Approximately(a.y, b.y) && Mathf.Approximately(a.z, b.z);
    }

    /// <summary>
    /// Each angle brought into -180..180: (350, 90, 190) gives (-10, 90, -170).
    /// </summary>
    public static Vector3 Canonize(this Vector3 angles)
    {
        return new Vector3(CanonizeAngle(angles.x), CanonizeAngle(angles.y), CanonizeAngle(angles.z));
    }

    private static float CanonizeAngle(float angle)
    {
        angle %= 360f;
        if (angle > 180f)
        {
            angle -= 360f;
        }
        else if (angle < -180f)
        {
            angle += 360f;
        }
        return angle;
    }

    /// <summary>
    /// A copy with the component at the index (0 x, 1 y, 2 z) set to the value.
    /// </summary>
    public static Vector3 OverrideAtIndex(this Vector3 vector, int index, float value)
    {
        vector[index] = value;
        return vector;
    }

    public static Vector3 Sum(IEnumerable<Vector3> vectors)
    {
        var sum = Vector3.zero;
        foreach (var vector in vectors)
        {
            sum += vector;
        }
        return sum;
    }
}
