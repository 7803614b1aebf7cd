// Stand-in for the Unity engine's Input: keys and touches given by the host, each for the next frame;
// the mouse follows the touches as on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only these two keys exist in this stub. Unity's KeyCode lists every key and mouse button.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Dictionary<KeyCode, int> pressFrame = new Dictionary<KeyCode, int>();
        static List<Touch> queued = new List<Touch>();
        static Touch[] current = new Touch[0];
        static Vector3 m_MousePosition;
        static Vector3 m_Acceleration;

        // Host: the key goes down in the next frame and comes up in the frame after.
        public static void SetKeyDown(KeyCode key)
        {
            pressFrame[key] = Time.frameCount + 1;
        }

        // Host: the touch is there during the next frame only.
        public static void AddTouch(Touch touch)
        {
            queued.Add(touch);
        }

        // Host: the device's tilt.
        public static void SetAcceleration(Vector3 acceleration)
        {
            m_Acceleration = acceleration;
        }

        internal static void NextFrame()
        {
            current = queued.ToArray();
            queued.Clear();
            if (current.Length > 0)
                m_MousePosition = current[0].position;
        }

        internal static void Reset()
        {
            pressFrame.Clear();
            queued.Clear();
            current = new Touch[0];
            m_MousePosition = Vector3.zero;
            m_Acceleration = Vector3.zero;
        }

        public static bool GetKey(KeyCode key)
        {
            // In this stub GetKey is true only in the frame the key goes down. In Unity it stays
            // true every frame the key is held.
            return GetKeyDown(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return pressFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            int frame;
            return pressFrame.TryGetValue(key, out frame) && frame + 1 == Time.frameCount;
        }

        public static int touchCount
        {
            get { return current.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return current[index];
        }

        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
        }

        // Button 0 is the first touch.
        public static bool GetMouseButton(int button)
        {
            return button == 0 && current.Length > 0 && current[0].phase != TouchPhase.Ended && current[0].phase != TouchPhase.Canceled;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && current.Length > 0 && (current[0].phase == TouchPhase.Ended || current[0].phase == TouchPhase.Canceled);
        }

        public static Vector3 mousePosition
        {
            get { return m_MousePosition; }
        }

        public static Vector3 acceleration
        {
            get { return m_Acceleration; }
        }
    }
}
