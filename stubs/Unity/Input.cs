// Stand-in for the Unity engine's UnityEngine.Input and Time. Input is driven by the console
// player: a press lasts while it holds, "down"/"up" and touch Began/Ended last one frame.
// Time reads the frame loop's clock (see Engine).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
        public Vector2 position { get; internal set; }
    }

    public static class Input
    {
        internal static bool held, down, up, moved;
        internal static readonly List<GameObject> under = new List<GameObject>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 ever answers here, whereas Unity also reports the right and middle mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static int touchCount { get { return held || up ? 1 : 0; } }
        public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Every axis reads 0 here, whereas Unity reads the named input axis and throws for a name
        /// that is not defined.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }

        public static Touch GetTouch(int index)
        {
            TouchPhase p = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { phase = p, position = mousePosition };
        }

        internal static void Press(KeyCode key) { keys.Add(key); }

        // Puts the pointer over go (and what lies under it); press true/false starts/ends a press.
        internal static void Point(GameObject go, bool? press)
        {
            under.RemoveAll(g => g == null || g == go);
            under.Insert(0, go);
            if (!held) under.RemoveRange(1, under.Count - 1);
            moved = held && press == null;
            mousePosition = go.transform.position;
            if (press == true) held = down = true;
            if (press == false)
            {
                held = false;
                up = true;
            }
        }

        internal static void EndFrame()
        {
            down = up = moved = false;
            keys.Clear();
            if (!held) under.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            held = false;
            under.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float time { get { return Engine.time; } }
        public static float deltaTime { get { return Engine.deltaTime; } }
    }
}
