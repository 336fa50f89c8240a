// A stand-in for Unity's Input (touches, keys, mouse position), not the real engine: written from
// the calls the game makes. The host program sets each frame's touches and keys through Host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public enum KeyCode
    {
        B, C, D, E, F, I, J, K, L, Q, R, S, T, U, W, X, Z,
        Semicolon,
        LeftArrow, RightArrow,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static Vector3 mousePosition { get; internal set; }

        internal static void EndFrame()
        {
            touches.Clear();
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            mousePosition = new Vector3(0f, 0f, 0f);
        }
    }
}
