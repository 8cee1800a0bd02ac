// Stands in for Unity's engine: Input, KeyCode, Event (OnGUI's key event) and Time; the Engine feeds them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly List<KeyCode> keysDown = new List<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public class Event
    {
        public static Event current { get; internal set; }

        public bool isKey { get; internal set; }

        public KeyCode keyCode { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        /// <summary>
        /// This is fixed at 0.02 seconds, while Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    // Unity's names and values.
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }
}
