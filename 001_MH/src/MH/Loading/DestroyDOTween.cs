/*
 * Kills every running tween and removes the tween engine before the scene changes, so no tween
 * outlives the objects it moves.
 */
using DG.Tweening;

namespace MH
{
    public class DestroyDOTween : LoadingTask
    {
        public override void Start()
        {
            DOTween.KillAll();
            DOTween.Clear(true);
            Finish();
        }
    }
}
