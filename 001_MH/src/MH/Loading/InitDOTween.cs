/*
 * Starts the tween engine again after DestroyDOTween.
 */
using DG.Tweening;

namespace MH
{
    public class InitDOTween : LoadingTask
    {
        public override void Start()
        {
            DOTween.Init();
            Finish();
        }
    }
}
