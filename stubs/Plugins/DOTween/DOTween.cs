/*
 * Stands in for DOTween (DG.Tweening): makes tweens and moves every live one on the engine stand-in's
 * frames, through a hidden runner object that it makes when a tween first needs it (again after a
 * scene reset or Clear).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> Tweens = new List<Tween>();
        private static DOTweenRunner _runner;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(duration, () => from = getter(), t => setter(from + (endValue - from) * t));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(duration, () => from = getter(), t => setter(from + (endValue - from) * t));
        }

        /// <summary>
        /// A virtual tween: calls the setter with values from startValue to endValue.
        /// </summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(duration, null, t => setter(startValue + (endValue - startValue) * t));
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// Whether a live tween has this target or id.
        /// </summary>
        public static bool IsTweening(object targetOrId)
        {
            foreach (var tween in Tweens)
            {
                if (!tween.isKilled && (Equals(tween.target, targetOrId) || Equals(tween.id, targetOrId)))
                {
                    return true;
                }
            }
            return false;
        }

        public static void Init()
        {
            EnsureRunner();
        }

        public static int KillAll(bool complete = false)
        {
            int count = 0;
            foreach (var tween in Tweens.ToArray())
            {
                if (!tween.isKilled)
                {
                    tween.Kill(complete);
                    count++;
                }
            }
            Tweens.Clear();
            return count;
        }

        /// <summary>
        /// Kills every tween without firing its callbacks; with destroy, also removes the runner.
        /// </summary>
        public static void Clear(bool destroy = false)
        {
            foreach (var tween in Tweens)
            {
                tween.isKilled = true;
            }
            Tweens.Clear();
            if (destroy && _runner != null)
            {
                UnityEngine.Object.Destroy(_runner.gameObject);
                _runner = null;
            }
        }

        internal static void Add(Tween tween)
        {
            Tweens.Add(tween);
            EnsureRunner();
        }

        internal static void Update(UpdateType type)
        {
            foreach (var tween in Tweens.ToArray())
            {
                if (tween.isKilled || tween.sequence != null || !tween.isPlaying || tween.updateType != type)
                {
                    continue;
                }
                float delta = type == UpdateType.Fixed ? Time.fixedDeltaTime
                    : tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
                try
                {
                    tween.Goto(tween.elapsed + delta);
                }
                catch (Exception e)
                {
                    // A target that is gone ends its tween, as DOTween's safe mode does.
                    Debug.LogWarning("DOTween: tween target error, tween killed: " + e.Message);
                    tween.isComplete = true;
                }
                if (tween.isComplete)
                {
                    tween.Kill(false);
                }
            }
            Tweens.RemoveAll(t => t.isKilled);
        }

        private static void EnsureRunner()
        {
            if (_runner != null)
            {
                return;
            }
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<DOTweenRunner>();
        }
    }
}
