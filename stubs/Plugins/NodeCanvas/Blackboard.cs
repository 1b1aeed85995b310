/*
 * Stands in for the NodeCanvas FSM framework (NodeCanvas.Framework): a plain stand-in that only
 * gives the namespace the game imports a type.
 */
using UnityEngine;

namespace NodeCanvas.Framework
{
    public class Blackboard : MonoBehaviour
    {
    }
}
