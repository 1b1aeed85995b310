/*
 * Stands in for DOTween (DG.Tweening): controlling a tween (kill, pause, play).
 */
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>
        /// Ends the tween; with complete, it first jumps to its end and fires OnComplete.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null)
            {
                t.Kill(complete);
            }
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null)
            {
                t.isPlaying = false;
            }
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null)
            {
                t.isPlaying = true;
            }
            return t;
        }
    }
}
