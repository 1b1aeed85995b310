/*
 * Keeps a scene component single: ClearOthers destroys the GameObjects of every other live
 * instance of the same component type, so the calling one is the only one left.
 */
using UnityEngine;

namespace Elravan.Common
{
    public static class MonoBehaviourExtensions
    {
        public static void ClearOthers(this MonoBehaviour behaviour)
        {
            foreach (var other in Object.FindObjectsOfType(behaviour.GetType()))
            {
                var component = other as MonoBehaviour;
                if (component != null && component != behaviour)
                {
                    Object.Destroy(component.gameObject);
                }
            }
        }
    }
}
