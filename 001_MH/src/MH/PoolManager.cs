/*
 * Keeps spent objects (projectiles) for reuse, one pool per prefab name. Spawn takes a parked copy
 * or makes a new one from the loaded resource, places it and calls OnSpawn on its poolable parts;
 * Despawn calls OnDespawn, parks it inactive under the manager and keeps it for the next Spawn.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Resources;
using UnityEngine;

namespace MH
{
    public class PoolManager : MonoBehaviour
    {
        private readonly Dictionary<string, Queue<GameObject>> _pools = new Dictionary<string, Queue<GameObject>>();

        public GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation)
        {
            GameObject item = null;
            Queue<GameObject> pool;
            if (_pools.TryGetValue(prefabName, out pool))
            {
                while (pool.Count > 0 && item == null)
                {
                    item = pool.Dequeue();
                }
            }

            if (item == null)
            {
                var prefab = ResourceStorage.Instance.Get<GameObject>(prefabName).Asset;
                item = (GameObject)Instantiate(prefab, position, rotation);
                item.name = prefabName;
                foreach (var poolable in item.GetComponents<Component>().OfType<IPoolableObject>())
                {
                    poolable.OnPlacedInPool();
                }
            }

            item.transform.SetParent(null, false);
            item.transform.position = position;
            item.transform.rotation = rotation;
            item.SetActive(true);
            foreach (var poolable in item.GetComponents<Component>().OfType<IPoolableObject>())
            {
                poolable.OnSpawn();
            }
            return item;
        }

        public void Despawn(string prefabName, GameObject item)
        {
            if (item == null)
            {
                return;
            }
            foreach (var poolable in item.GetComponents<Component>().OfType<IPoolableObject>())
            {
                poolable.OnDespawn();
            }
            item.SetActive(false);
            item.transform.SetParent(transform, false);

            Queue<GameObject> pool;
            if (!_pools.TryGetValue(prefabName, out pool))
            {
                pool = new Queue<GameObject>();
                _pools.Add(prefabName, pool);
            }
            if (!pool.Contains(item))
            {
                pool.Enqueue(item);
            }
        }
    }
}
