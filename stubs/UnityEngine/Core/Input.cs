// Stand-in for UnityEngine.Input (engine stand-in): keys and taps come from the start's typed commands; a tap is one
// touch that begins in a frame and ends in the next, at the middle of the screen or where the start puts it; no sensors.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static Touch[] touches
        {
            get { return Engine.touching || Engine.lifting ? new[] { new Touch { position = Engine.touchAt ?? new Vector2(Screen.width / 2f, Screen.height / 2f), phase = Engine.touching ? TouchPhase.Began : TouchPhase.Ended } } : new Touch[0]; }
        }
        public static int touchCount { get { return Engine.touching ? 1 : 0; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool anyKeyDown { get { return Engine.keysDown.Count > 0; } }
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return Engine.keysDown.Contains(key) || Engine.keysHeld.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.touching; }
        public static bool GetMouseButton(int button) { return button == 0 && Engine.touching; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.touching; }
        public static float GetAxis(string axisName) { return 0f; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum KeyCode
    {
        None = 0, Space = 32, A = 97, D = 100, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Escape = 27, Mouse0 = 323, JoystickButton0 = 330, Joystick1Button0 = 350
    }
}
