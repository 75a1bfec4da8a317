// Stand-in for Unity 4: Input set by the host (keys and buttons held by name, axes, the mouse), Screen and Cursor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Alpha0, Alpha1, Alpha2, Alpha3, Q, W }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool reset;
        public static Vector3 mousePosition;
        public static bool mousePresent = true;
        public static Touch[] touches { get { return new Touch[0]; } }

        // Host calls: hold or let go a key or button by name ("Escape", "F1", "left", "Fire1", "mouse 0"), set an axis.
        public static void Press(string name) { if (held.Add(name)) down.Add(name); }
        public static void Release(string name) { held.Remove(name); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        internal static void EndFrame() { down.Clear(); reset = false; }
        internal static void Clear() { held.Clear(); down.Clear(); axes.Clear(); reset = false; mousePosition = Vector3.zero; }

        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKey(string name) { return held.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return !reset && down.Contains(key.ToString()); }
        public static bool GetKeyDown(string name) { return !reset && down.Contains(name); }
        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonDown(string name) { return !reset && down.Contains(name); }
        public static bool GetMouseButton(int button) { return held.Contains("mouse " + button); }
        public static float GetAxis(string name) { float v; return !reset && axes.TryGetValue(name, out v) ? v : 0; }
        /// <summary>
        /// This only silences the down checks and GetAxis; GetKey, GetButton and GetMouseButton
        /// still report held names, unlike Unity, where buttons read as released for that frame.
        /// </summary>
        public static void ResetInputAxes() { reset = true; }
    }

    public struct Resolution { public int width, height, refreshRate; }

    public static class Screen
    {
        public static int width = 800, height = 450;
        public static bool showCursor = true;
        public static Resolution[] resolutions { get { return new Resolution[] { new Resolution { width = width, height = height, refreshRate = 60 } }; } }
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public enum CursorMode { Auto, ForceSoftware }
    public static class Cursor
    {
        /// <summary>
        /// The body is empty, so the cursor never changes, unlike Unity's SetCursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { }
    }
}
