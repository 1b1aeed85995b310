/*
 * Keeps one persistent object whose AudioListener callers can switch off through SetActive; it is
 * switched back on after every scene load, and it needs an AudioListener on the same object.
 */
using UnityEngine;

namespace MH
{
    public class AudioListenerManager : MonoBehaviour
    {
        public static AudioListenerManager instance;

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
            DontDestroyOnLoad(gameObject);
        }

        public void SetActive(bool _enable)
        {
            gameObject.GetComponent<AudioListener>().enabled = _enable;
        }
        public void OnLevelWasLoaded(int level)
        {
            SetActive(true);
        }
    }
}
