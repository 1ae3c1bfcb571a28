// Stand-in for Unity's device side: Input, Touch, KeyCode, Screen, SystemInfo, SleepTimeout, RuntimePlatform and Handheld.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// No input arrives unless a test or the Player sets it (SetKey, SetMousePosition, SetTouches).
    /// A key pressed between frames is "down" during the next frame and held until released.
    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> s_Held = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> s_Released = new Dictionary<KeyCode, int>();
        private static Touch[] s_Touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

        private static int NextFrame { get { return Time.frameCount + 1; } }

        /// Presses or releases a key (or mouse button, as KeyCode.Mouse0...).
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) { if (!s_Held.ContainsKey(key)) s_Held[key] = NextFrame; }
            else if (s_Held.Remove(key)) s_Released[key] = NextFrame;
        }
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }
        public static void SetTouches(params Touch[] touches) { s_Touches = touches != null ? (Touch[])touches.Clone() : new Touch[0]; }
        public static void ResetInputAxes()
        {
            s_Held.Clear();
            s_Released.Clear();
            s_Touches = new Touch[0];
        }

        public static bool GetKey(KeyCode key) { return s_Held.ContainsKey(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Held.TryGetValue(key, out int f) && f == Time.frameCount; }
        public static bool GetKeyUp(KeyCode key) { return s_Released.TryGetValue(key, out int f) && f == Time.frameCount; }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length) throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }
    }

    /// A portrait phone screen, 640 x 1136.
    public static class Screen
    {
        /// <summary>
        /// Settable and fixed at 640 x 1136 and 326 dpi here; in Unity, Screen.width, height and
        /// dpi are read-only and report the real display or window.
        /// </summary>
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 1136;
        public static float dpi { get; set; } = 326f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// This machine's description; the device id is stable per machine.
    public static class SystemInfo
    {
        private static string s_Id;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id != null) return s_Id;
                string seed = Environment.MachineName;
                try { if (System.IO.File.Exists("/etc/machine-id")) seed = System.IO.File.ReadAllText("/etc/machine-id").Trim(); }
                catch (Exception) { }
                byte[] h = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
                return s_Id = Convert.ToHexString(h).ToLowerInvariant();
            }
        }
        /// <summary>
        /// A fixed "PC" here; Unity reports the actual device model.
        /// </summary>
        public static string deviceModel { get { return "PC"; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing here; in Unity it vibrates the device on handheld platforms.
        /// </summary>
        public static void Vibrate() { }
    }
}
