/*
 * Stands in for DOTween (DG.Tweening): the hidden component whose frame messages move the tweens.
 */
using UnityEngine;

namespace DG.Tweening
{
    [AddComponentMenu("")]
    public class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(UpdateType.Normal);
        }

        private void LateUpdate()
        {
            DOTween.Update(UpdateType.Late);
        }

        private void FixedUpdate()
        {
            DOTween.Update(UpdateType.Fixed);
        }
    }
}
