// Stand-in for Unity's Time: game time advanced by the host's frames (Runtime.Tick), timeScale honoured; fixedTime
// follows it in steps of fixedDeltaTime (Runtime.Tick's FixedUpdates).
namespace UnityEngine {
    public static class Time {
        static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// In Unity frameCount is read-only; this stub lets any code set it.
        /// </summary>
        public static int frameCount { get; set; }
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float step) {
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset() {
            time = deltaTime = fixedTime = unscaledTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
