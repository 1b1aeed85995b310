/*
 * The object that runs the loading steps' coroutines; it is kept across scene loads.
 */
using UnityEngine;

namespace MH
{
    public class LoadingRunner : MonoBehaviour
    {
    }
}
