// Stands in for UnityEngine.Input: keys and mouse buttons as the host sets them for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only three key codes exist; their numbers match Unity's, which has many more.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum TouchScreenKeyboardType { Default = 0, NamePhonePad = 6 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Input
    {
        static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>(), s_keysPending = new HashSet<KeyCode>();
        static readonly bool[] s_held = new bool[3], s_down = new bool[3], s_up = new bool[3];
        static readonly List<(int button, bool down, Vector3 position)> s_mousePending = new List<(int, bool, Vector3)>();

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) => s_keysDown.Contains(key);
        public static bool GetMouseButton(int button) => button >= 0 && button < 3 && s_held[button];
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && s_down[button];
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && s_up[button];

        internal static void PressKey(KeyCode key) => s_keysPending.Add(key);
        internal static void SetMouseButton(int button, bool down, Vector3 position) => s_mousePending.Add((button, down, position));

        // The host's input for this frame takes effect; last frame's presses end.
        internal static void BeginFrame()
        {
            s_keysDown.Clear();
            s_keysDown.UnionWith(s_keysPending);
            s_keysPending.Clear();
            for (int i = 0; i < 3; i++) s_down[i] = s_up[i] = false;
            foreach (var (button, down, position) in s_mousePending)
            {
                mousePosition = position;
                if (button < 0 || button >= 3 || s_held[button] == down) continue;
                s_held[button] = down;
                if (down) s_down[button] = true; else s_up[button] = true;
            }
            s_mousePending.Clear();
        }

        internal static void Reset()
        {
            s_keysDown.Clear(); s_keysPending.Clear(); s_mousePending.Clear();
            for (int i = 0; i < 3; i++) s_held[i] = s_down[i] = s_up[i] = false;
            mousePosition = Vector3.zero;
        }
    }
}
