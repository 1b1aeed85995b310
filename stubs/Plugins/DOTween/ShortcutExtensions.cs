/*
 * Stands in for DOTween (DG.Tweening): the shortcut tweens on transforms and UI alpha that the game
 * uses; each has its component as target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Builds DOTween's shortcut tweens on transforms, canvas groups and graphics, each with its
    /// component as target; the snapping argument is ignored in this stub, whereas DOTween rounds
    /// the tweened values to whole numbers when it is true.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position, v => target.position = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.x, x =>
            {
                var p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration).SetTarget(target);
        }

        /// <summary>
        /// Fast modes turn to the end rotation; the axis-add modes add the given Euler angles about
        /// the local or the world axes.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion from = Quaternion.identity;
            return new Tweener(duration, () => from = target.localRotation, t =>
            {
                switch (mode)
                {
                    case RotateMode.LocalAxisAdd:
                        target.localRotation = from * Quaternion.Euler(endValue * t);
                        break;
                    case RotateMode.WorldAxisAdd:
                        target.localRotation = Quaternion.Euler(endValue * t) * from;
                        break;
                    // FastBeyond360 lands here and is treated as Fast, whereas DOTween lets that
                    // mode turn past 360 degrees.
                    default:
                        target.localRotation = Quaternion.Slerp(from, Quaternion.Euler(endValue), t);
                        break;
                }
            }).SetTarget(target);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, a => target.alpha = a, endValue, duration).SetTarget(target);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration).SetTarget(target);
        }
    }
}
