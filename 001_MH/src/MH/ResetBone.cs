/*
 * Remembers this transform's local pose at Awake and restores it on Reset; before Awake has run,
 * Reset does nothing.
 */
using Elravan.Gui.Utils;
using UnityEngine;

namespace MH
{
    public class ResetBone : MonoBehaviour, IReusable
    {
        private Vector3 position;
        private Quaternion rotation;
        /// <summary>
        /// Keeps Reset from applying default values before Awake has captured the pose.
        /// </summary>
        private bool isInited;

        void Awake()
        {
            position = transform.localPosition;
            rotation = transform.localRotation;
            isInited = true;
        }

        public void Reset()
        {
            if (!isInited)
                return;

            transform.localPosition = position;
            transform.localRotation = rotation;
        }
    }
}
