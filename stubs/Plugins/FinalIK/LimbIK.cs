/*
 * Stands in for Final IK (RootMotion.FinalIK.LimbIK): a plain stand-in; no limb is solved.
 */
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class LimbIK : MonoBehaviour
    {
    }
}
