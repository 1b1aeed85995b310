/*
 * The cover the achievements list shows over a group the player has made no progress in.
 */
using UnityEngine;

namespace MH
{
    public class AchievementLockedOverlay : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
