/*
 * Stands in for the Prime31 plugins' base (Prime31.AbstractManager): the component through which a
 * plugin's native answers arrive.
 */
using UnityEngine;

namespace Prime31
{
    public class AbstractManager : MonoBehaviour
    {
    }
}
