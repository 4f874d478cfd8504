// Stand-in for Unity's legacy UnityEngine.Input: a plain keyboard, mouse and touch source fed by the host program,
// written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Legacy input. The host feeds keys, mouse buttons, the mouse position, axes and touches, and
    /// calls HostNextFrame once at the start of each frame; what was fed becomes visible then. A
    /// press (or release) fed since the previous frame reads as Down (or Up) for exactly that frame.
    /// "Mouse X" / "Mouse Y" read the mouse movement since the previous frame times 0.1 (Unity's
    /// default sensitivity) unless the host set those axes itself.
    /// </summary>
    public static class Input
    {
        private sealed class ButtonState
        {
            public bool fed, pendingDown, pendingUp, held, down, up;
        }

        private static readonly Dictionary<KeyCode, ButtonState> keys = new Dictionary<KeyCode, ButtonState>();
        private static readonly Dictionary<int, ButtonState> mouseButtons = new Dictionary<int, ButtonState>();
        private static readonly Dictionary<string, float> fedAxes = new Dictionary<string, float>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // The host feeds no touches.
        private static readonly Touch[] frameTouches = new Touch[0];
        private static Vector3 fedMousePosition, frameMousePosition, previousMousePosition;

        public static Vector3 mousePosition => frameMousePosition;
        public static int touchCount => frameTouches.Length;

        public static bool GetKeyDown(KeyCode key) => keys.TryGetValue(key, out ButtonState s) && s.down;
        public static bool GetMouseButton(int button) => mouseButtons.TryGetValue(button, out ButtonState s) && s.held;
        public static bool GetMouseButtonDown(int button) => mouseButtons.TryGetValue(button, out ButtonState s) && s.down;
        public static Touch GetTouch(int index) => frameTouches[index];

        public static float GetAxis(string axisName)
        {
            if (axisName != null && axes.TryGetValue(axisName, out float value)) return value;
            if (axisName == "Mouse X") return (frameMousePosition.x - previousMousePosition.x) * 0.1f;
            if (axisName == "Mouse Y") return (frameMousePosition.y - previousMousePosition.y) * 0.1f;
            return 0f;
        }

        public static void HostSetKey(KeyCode key, bool pressed) => Feed(keys, key, pressed);
        public static void HostSetMouseButton(int button, bool pressed) => Feed(mouseButtons, button, pressed);
        public static void HostSetMousePosition(Vector3 position) => fedMousePosition = position;

        /// <summary>Starts a new frame: publishes the fed state and the presses/releases since the last frame.</summary>
        public static void HostNextFrame()
        {
            Publish(keys.Values);
            Publish(mouseButtons.Values);
            previousMousePosition = frameMousePosition;
            frameMousePosition = fedMousePosition;
            axes.Clear();
            foreach (KeyValuePair<string, float> a in fedAxes) axes[a.Key] = a.Value;
        }

        /// <summary>Forgets everything fed so far.</summary>
        public static void HostReset()
        {
            keys.Clear();
            mouseButtons.Clear();
            fedAxes.Clear();
            axes.Clear();
            fedMousePosition = frameMousePosition = previousMousePosition = Vector3.zero;
        }

        private static void Feed<TKey>(Dictionary<TKey, ButtonState> states, TKey key, bool pressed)
        {
            if (!states.TryGetValue(key, out ButtonState s)) states[key] = s = new ButtonState();
            if (pressed && !s.fed) s.pendingDown = true;
            else if (!pressed && s.fed) s.pendingUp = true;
            s.fed = pressed;
        }

        private static void Publish(IEnumerable<ButtonState> states)
        {
            foreach (ButtonState s in states)
            {
                s.held = s.fed;
                s.down = s.pendingDown;
                s.up = s.pendingUp;
                s.pendingDown = s.pendingUp = false;
            }
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
    }
}
