/*
 * Keeps the registered transforms drawn above their siblings. Each one inserts itself at the front
 * of a shared static list. UpdateQueue walks from the oldest entry to the newest and moves each to
 * its last sibling slot, so the newest ends up on top.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MH
{
    public class AlwaysOnTop : MonoBehaviour
    {
        private static List<Transform> _topTransforms = new List<Transform>();

        // Use this for initialization
        void Start()
        {
            _topTransforms.Insert(0, transform);
            UpdateQueue();
        }

        void OnDestroy()
        {
            _topTransforms.Remove(transform);
        }

        public static void UpdateQueue()
        {
            for (var i = _topTransforms.Count - 1; i >= 0; i--)
            {
                _topTransforms[i].SetAsLastSibling();
            }
        }

    }
}
