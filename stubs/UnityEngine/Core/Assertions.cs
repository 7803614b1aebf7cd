// Stand-in for the Unity engine's Assert: a failed assertion is logged as an error (the stand-in checks its host calls with it).
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition, string message)
        {
            if (!condition)
                Debug.LogError("Assertion failed: " + message);
        }
    }
}
