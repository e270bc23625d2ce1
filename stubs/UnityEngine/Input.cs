// Stand-in for the Unity engine (not the engine itself): keyboard input, fed by EngineHost.Press,
// Hold and Release.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The keys are numbered 0, 1, 2 and so on in order, unlike the engine's values, where Return
    /// is 13.
    /// </summary>
    public enum KeyCode
    {
        None, Return, Space, Escape, LeftShift, RightShift, UpArrow, DownArrow, LeftArrow, RightArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.down.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(FromName(name));
        private static bool GetKey(KeyCode key) => EngineHost.held.Contains(key);

        /// <summary>The arrow keys, -1, 0 or 1.</summary>
        public static float GetAxisRaw(string axis) => axis switch
        {
            "Horizontal" => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0),
            "Vertical" => (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0),
            _ => throw new ArgumentException($"Input Axis {axis} is not setup."),
        };

        /// <summary>
        /// There is no smoothing: this returns the raw -1, 0 or 1, where the engine eases the value
        /// toward the keys over several frames.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);

        private static KeyCode FromName(string name)
        {
            switch (name)
            {
                case "return": return KeyCode.Return;
                case "space": return KeyCode.Space;
                case "escape": return KeyCode.Escape;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return KeyCode.A + (name[0] - 'a');
            throw new ArgumentException($"Input Key named: {name} is unknown");
        }
    }
}
