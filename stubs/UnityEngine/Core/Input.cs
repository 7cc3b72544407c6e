// Stand-in for Unity's Input and Touch: one finger that the mouse mirrors, set by EngineLoop.SetPointer.
namespace UnityEngine
{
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
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] s_Touches = new Touch[0];
        internal static Vector2 s_MousePosition;
        internal static bool s_Held;
        internal static bool s_Down;
        internal static bool s_Up;

        public static Touch[] touches
        {
            get { return (Touch[])s_Touches.Clone(); }
        }

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        public static Vector3 mousePosition
        {
            get { return new Vector3(s_MousePosition.x, s_MousePosition.y, 0f); }
        }

        /// <summary>
        /// Only button 0 can read as held, down or up here; Unity also reports the right (1) and
        /// middle (2) mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_Held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_Down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_Up;
        }
    }
}
