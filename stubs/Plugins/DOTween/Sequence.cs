/*
 * Stands in for DOTween (DG.Tweening): a sequence plays its appended tweens one after another; a
 * tween put in a sequence is moved by the sequence only.
 */
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _children = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            if (t == null || t.sequence != null)
            {
                return this;
            }
            t.sequence = this;
            _children.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.duration;
            return this;
        }

        internal override void Killed()
        {
            foreach (var child in _children)
            {
                child.Value.Kill(false);
            }
        }

        internal override void Apply(float position)
        {
            float time = position * duration;
            foreach (var child in _children)
            {
                if (time >= child.Key && !child.Value.isKilled)
                {
                    child.Value.Goto(time - child.Key);
                }
            }
        }
    }
}
