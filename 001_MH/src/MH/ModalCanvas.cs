/*
 * Marks the canvas that holds the newest dialog above the blur; a screen under it is on top.
 */
using UnityEngine;

namespace MH
{
    public class ModalCanvas : MonoBehaviour
    {
    }
}
