/*
 * Sits on one ragdoll body and reports its first contacts, so that a monster hit by something
 * solid falls as a ragdoll.
 */
using System;
using UnityEngine;

namespace MH
{
    public class CollisionTrigger : MonoBehaviour
    {
        public event Action OnEnter = () => { };

        private void OnCollisionEnter(Collision collision)
        {
            OnEnter();
        }

        private void OnTriggerEnter(Collider other)
        {
            OnEnter();
        }
    }
}
