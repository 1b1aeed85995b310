/*
 * Turns the player's view to a target over a given time (the monster's head as it leaps), on a
 * tween that can be cut short.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace MH
{
    public class LookAtController : MonoBehaviour
    {
        private readonly List<Tweener> _tweeners = new List<Tweener>();

        public void LookAt(Transform target, float duration)
        {
            KillTweeners();
            var from = transform.rotation;
            _tweeners.Add(DOTween.To(t =>
            {
                if (target == null)
                {
                    return;
                }
                var to = Quaternion.LookRotation(target.position - transform.position);
                transform.rotation = Quaternion.Slerp(from, to, t);
            }, 0f, 1f, duration).SetUpdate(true));
        }

        public void KillTweeners()
        {
            foreach (var tweener in _tweeners)
            {
                tweener.Kill();
            }
            _tweeners.Clear();
        }

        private void OnDestroy()
        {
            KillTweeners();
        }
    }
}
