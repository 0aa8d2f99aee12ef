// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode (UnityEngine): pointer and keys driven by the Host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool s_MouseDown;
        internal static bool s_MouseHeld;
        internal static bool s_MouseUp;
        internal static int s_TouchCount;
        internal static TouchPhase s_Phase;
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

        /// <summary>
        /// Only button 0 ever reports a press, while Unity also reports buttons 1 and 2. Every
        /// touch also has fingerId 0.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && s_MouseHeld; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }

        public static int touchCount { get { return s_TouchCount; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_TouchCount)
                throw new UnityException("Index out of bounds.");
            return new Touch { fingerId = 0, phase = s_Phase };
        }

        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        UpArrow = 273,
        DownArrow = 274
    }
}
