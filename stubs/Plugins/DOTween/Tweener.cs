/*
 * Stands in for DOTween (DG.Tweening): a tween of one value from where it is when the tween starts
 * (or from a given value) to an end value.
 */
using System;

namespace DG.Tweening
{
    public sealed class Tweener : Tween
    {
        private readonly Action _startup;
        private readonly Action<float> _apply;

        internal Tweener(float duration, Action startup, Action<float> apply)
        {
            this.duration = duration;
            _startup = startup;
            _apply = apply;
        }

        internal override void Startup()
        {
            if (_startup != null)
            {
                _startup();
            }
        }

        internal override void Apply(float position)
        {
            _apply(Evaluate(ease, position));
        }
    }
}
