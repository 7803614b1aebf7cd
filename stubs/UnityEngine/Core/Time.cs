// Stand-in for the Unity engine's Time: advanced by EngineLoop.Frame; timeScale 0 stops scaled time.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;   // scaled time, kept in double so that waits add up exactly
        internal static double real;
        // The fixed-step clock: FixedUpdate runs in steps of fixedDeltaTime until it catches up with the frame's time,
        // and inside a step time and deltaTime are the step's, as in Unity.
        internal static double fixedNow;
        internal static bool inFixedStep;

        public static float time
        {
            get { return (float)(inFixedStep ? fixedNow : now); }
        }

        // Time the frame loop has run, unscaled (not the wall clock).
        public static float realtimeSinceStartup
        {
            get { return (float)real; }
        }

        static float _deltaTime;

        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : _deltaTime; }
            internal set { _deltaTime = value; }
        }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }
}
