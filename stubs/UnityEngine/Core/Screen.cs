// Stand-in for the Unity engine's Screen: a phone screen in portrait whose size the host may set.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;

        public static void SetSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
