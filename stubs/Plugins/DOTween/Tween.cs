/*
 * Stands in for DOTween (DG.Tweening): a tween that the engine stand-in's frames move on. It starts
 * on the first update after it is made (a tweener reads its start value then), advances by the
 * frame's scaled time, or by unscaled time when its update is independent, fires OnComplete when it
 * reaches its end and OnKill when it is killed or ends.
 */
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object id;
        public object target;

        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool isIndependentUpdate;
        internal bool isPlaying = true;
        internal bool isStarted;
        internal bool isComplete;
        internal bool isKilled;
        internal Sequence sequence;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;

        internal Tween()
        {
            DOTween.Add(this);
        }

        /// <summary>
        /// Moves the tween to the given time from its start, applying the eased value; fires
        /// OnComplete on reaching the end.
        /// </summary>
        internal void Goto(float time)
        {
            if (isKilled || isComplete)
            {
                return;
            }
            if (!isStarted)
            {
                isStarted = true;
                Startup();
            }
            elapsed = Mathf.Min(time, duration);
            Apply(duration <= 0f ? 1f : elapsed / duration);
            if (elapsed >= duration)
            {
                isComplete = true;
                Fire(onComplete);
            }
        }

        internal virtual void Startup()
        {
        }

        internal abstract void Apply(float position);

        internal void Kill(bool complete)
        {
            if (isKilled)
            {
                return;
            }
            if (complete)
            {
                Goto(duration);
            }
            isKilled = true;
            Killed();
            Fire(onKill);
        }

        internal virtual void Killed()
        {
        }

        /// <summary>
        /// A callback's exception is logged and leaves the tween system running.
        /// </summary>
        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween callback error: " + e);
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Pow(-2f * t + 2f, 2) / 2f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - Pow(1f - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Pow(-2f * t + 2f, 3) / 2f;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1f - Pow(1f - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - Pow(-2f * t + 2f, 4) / 2f;
                default: return 1f - (1f - t) * (1f - t); // OutQuad, the default ease
            }
        }

        private static float Pow(float value, int power)
        {
            float result = 1f;
            for (int i = 0; i < power; i++)
            {
                result *= value;
            }
            return result;
        }
    }
}
