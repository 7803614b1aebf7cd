// Stand-in for the Unity engine's Time: advanced by EngineLoop.Frame; timeScale 0 stops scaled time.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;   // scaled time, kept in double so that waits add up exactly
        internal static double real;

        public static float time
        {
            get { return (float)now; }
        }

        // Time the frame loop has run, unscaled (not the wall clock).
        public static float realtimeSinceStartup
        {
            get { return (float)real; }
        }

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }
}
