/*
 * Controls Unity's global time scale and a separate bullet-time scale applied to unscaled delta
 * time. Setting the global scale to zero pauses and records the unscaled pause start, and leaving
 * the pause restores the default scale. GlobalTimeScale is ignored while IsCutSceneStarted is set,
 * but CSGlobalTimeScale still applies.
 */
using UnityEngine;

namespace MH
{
    public static class BulletTime
    {
        private const float MaximumDeltaTime = 1.0f / 3;
        private const float FixedDeltaTime = 0.02f;
        private static float _defaultTimeScale = 1.0f;
        private static bool  _isPaused;

        public static bool IsCutSceneStarted;

        static BulletTime()
        {
            IsPaused = false;
            BulletTimeScale = 1;
        }

        public static float BulletDeltaTime
        {
            get { return Time.unscaledDeltaTime * BulletTimeScale; }
        }

        public static bool IsPaused
        {
            get { return _isPaused; }
            set
            {
                // Only changes of state act, so setting the same value again does nothing.
                // _isPaused is updated before GlobalTimeScale is set, so the nested IsPaused
                // assignment finds no change and the recursion stops.
                var wasPausedSettedUp = !_isPaused && value;
                var wasPausedUnSetted = _isPaused && !value;

                _isPaused = value;

                if (wasPausedSettedUp)
                {
                    GlobalTimeScale = 0;
                    PauseStartUnscaled = Time.unscaledTime;
                }
                else if (wasPausedUnSetted)
                {
                    ResetTimeScale();
                    PauseStartUnscaled = -1f;
                }
            }
        }

        public static float PauseStartUnscaled { get; private set; }

        public static float GlobalTimeScale
        {
            get
            {
                return Time.timeScale;
            }
            set
            {
                if (IsCutSceneStarted)
                    return;

                SetGlobalTimeScale(value);
            }
        }

        public static float CSGlobalTimeScale
        {
            get { return Time.timeScale; }
            set
            {
                SetGlobalTimeScale(value);
            }
        }

        private static void SetGlobalTimeScale(float value)
        {
            // Values outside 0 to 1 are ignored.
            if (value < 0 || value > 1) return;

            Time.timeScale = value;
            IsPaused = Mathf.Approximately(value, 0);

            if (!IsPaused)
            {
                // When frames are shorter than the physics step, the step scales with time: a
                // scale of 0.5 gives 0.01. Otherwise the step goes back to 0.02.
                if (Time.deltaTime < Time.fixedDeltaTime)
                {
                    Time.fixedDeltaTime = FixedDeltaTime * Time.timeScale;
                }
                else if (!Mathf.Approximately(Time.fixedDeltaTime, FixedDeltaTime))
                {
                    Time.fixedDeltaTime = FixedDeltaTime;
                }

                // At a scale of 0.5, the longest frame delta becomes 1/6 s.
                Time.maximumDeltaTime = BulletTime.MaximumDeltaTime * Time.timeScale;
            }
        }

        public static float BulletTimeScale { get; set; }

        public static float BulletFXTimeScale
        {
            get
            {
                const float colorMultiplicator = 20;
                // With BulletTimeScale 0.04 and timeScale 0.5, the result is 0.8 - 0.5 = 0.3.
                return Mathf.Clamp(BulletTimeScale * colorMultiplicator - Time.timeScale, 0, 1);
            }
        }

        public static void ResetBulletTimeScale()
        {
            BulletTimeScale = 1f;
        }

        public static void ResetTimeScale()
        {
            ResetBulletTimeScale();

            // Skipped while paused, so a reset does not unpause.
            if (!IsPaused)
                GlobalTimeScale = _defaultTimeScale;
        }

        public static void SetDefaultTimeScale(float value)
        {
            _defaultTimeScale = value;
        }
    }
}
