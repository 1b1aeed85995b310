/*
 * Stands in for the NodeCanvas FSM framework (NodeCanvas.StateMachines): a plain stand-in that only
 * gives the namespace the game imports a type.
 */
using UnityEngine;

namespace NodeCanvas.StateMachines
{
    public class FSMOwner : MonoBehaviour
    {
    }
}
