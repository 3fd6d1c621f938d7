// Stand-in for Unity's engine (UnityEngine): Input and Touch; not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>One finger on the screen (settable here, so the host can make touches).</summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Touches the host set (SetTouches) are current during the next frame only; axis values
    /// (SetAxis) stay until changed (0 by default).
    /// </summary>
    public static class Input
    {
        static Touch[] sPending = new Touch[0];
        static Touch[] sCurrent = new Touch[0];
        static readonly Dictionary<string, float> sAxes = new Dictionary<string, float>();

        /// <summary>Host: the touches of the next frame.</summary>
        public static void SetTouches(params Touch[] touches) { sPending = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

        /// <summary>Host: an axis value from the next frame on.</summary>
        public static void SetAxis(string name, float value) { sAxes[name] = value; }

        public static int touchCount { get { return sCurrent.Length; } }

        public static Touch GetTouch(int index) { return sCurrent[index]; }

        public static float GetAxis(string axisName) { return sAxes.TryGetValue(axisName, out float v) ? v : 0f; }

        internal static void BeginFrame()
        {
            sCurrent = sPending;
            sPending = new Touch[0];
        }

        internal static void EndFrame() { sCurrent = new Touch[0]; }

        internal static void Clear()
        {
            sPending = new Touch[0];
            sCurrent = new Touch[0];
            sAxes.Clear();
        }
    }
}
