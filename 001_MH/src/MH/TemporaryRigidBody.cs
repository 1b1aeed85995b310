/*
 * Put on a projectile mesh that fell off a dissolving monster: after Lifetime seconds the rigidbody
 * and collider added for the fall are removed, leaving the mesh where it came to rest.
 */
using UnityEngine;

namespace MH
{
    public class TemporaryRigidBody : MonoBehaviour
    {
        public float Lifetime = 3f;

        private float _elapsed;

        private void Update()
        {
            _elapsed += Time.deltaTime;
            if (_elapsed < Lifetime)
            {
                return;
            }
            var body = GetComponent<Rigidbody>();
            if (body != null)
            {
                Destroy(body);
            }
            var collider = GetComponent<Collider>();
            if (collider != null)
            {
                Destroy(collider);
            }
            Destroy(this);
        }
    }
}
