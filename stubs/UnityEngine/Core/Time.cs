// Stand-in for the engine's Time: frame time advanced by the host by a fixed step per frame.
namespace UnityEngine
{
    public static class Time
    {
        static float s_TimeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }
        static float s_LevelLoadTime;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0 ? 0 : value; }
        }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            realtimeSinceStartup += step;
            deltaTime = Mathf.Min(step, maximumDeltaTime) * s_TimeScale;
            time += deltaTime;
        }

        /// <summary>Inside FixedUpdate, deltaTime reads as the fixed step.</summary>
        internal static float EnterFixed() { float d = deltaTime; deltaTime = fixedDeltaTime; return d; }
        internal static void LeaveFixed(float d) { deltaTime = d; }

        internal static void LevelLoaded() { s_LevelLoadTime = time; }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0;
            frameCount = 0; s_TimeScale = 1f; fixedDeltaTime = 0.02f; maximumDeltaTime = 0.3333333f; s_LevelLoadTime = 0;
        }
    }
}
