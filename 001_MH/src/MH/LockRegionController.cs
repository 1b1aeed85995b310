/*
 * The global map's panel for a region that can't be played yet: a download button while its
 * bundle isn't loaded, a lock while it is locked. The download button raises OnDownloadRegion.
 */
using System;
using UnityEngine;

namespace MH
{
    public class LockRegionController : MonoBehaviour
    {
        [SerializeField]
        private GameObject _downloadButton;

        [SerializeField]
        private GameObject _lockedIcon;

        public event Action OnDownloadRegion = () => { };

        public void Init()
        {
            gameObject.SetActive(false);
        }

        public void UpdateLock(string regionId, bool isLoaded, bool isLocked)
        {
            gameObject.SetActive(!isLoaded || isLocked);
            _downloadButton.SetActive(!isLoaded);
            _lockedIcon.SetActive(isLocked);
        }

        public void OnDownloadClick()
        {
            OnDownloadRegion();
        }
    }
}
