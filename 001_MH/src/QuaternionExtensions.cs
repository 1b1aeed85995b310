/*
 * A rotation as one vector: its axis scaled by its angle in degrees, the short way round.
 */
using UnityEngine;

public static class QuaternionExtensions
{
    public static Vector3 AngleAxis(Quaternion rotation)
    {
        float angle;
        Vector3 axis;
        rotation.ToAngleAxis(out angle, out axis);
        if (angle > 180f)
        {
            angle -= 360f;
        }
        if (float.IsNaN(axis.x) || float.IsInfinity(axis.x))
        {
            return Vector3.zero;
        }
        return axis * angle;
    }
}
