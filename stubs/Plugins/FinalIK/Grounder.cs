/*
 * Stands in for Final IK (RootMotion.FinalIK.Grounder): a plain stand-in; no feet are planted.
 */
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class Grounder : MonoBehaviour
    {
        public float weight = 1f;
    }
}
