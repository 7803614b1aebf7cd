// Stand-in for the Unity engine's Gizmos, GUILayout, GUIStyle, GUIStyleState and GUILayoutOption: there is no editor view or immediate-mode GUI, so drawing does nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawRay(Ray r)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
        }
    }
}
