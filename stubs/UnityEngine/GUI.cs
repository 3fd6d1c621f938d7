// Stand-in for Unity's engine (UnityEngine): immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle); not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Nothing is drawn. A button returns true once, in the frame after the host pressed its label
    /// (GUI.Press); other calls return their input unchanged.
    /// </summary>
    public static class GUI
    {
        static readonly List<string> sPending = new List<string>();
        static readonly List<string> sCurrent = new List<string>();

        /// <summary>Host: GUI.Button / GUILayout.Button with this label return true during the next frame's OnGUI (once).</summary>
        public static void Press(string label) { sPending.Add(label); }

        public static bool Button(Rect position, string text) { return Take(text); }

        internal static bool Take(string label) { return sCurrent.Remove(label); }

        internal static void BeginFrame()
        {
            sCurrent.Clear();
            sCurrent.AddRange(sPending);
            sPending.Clear();
        }

        internal static void EndFrame() { sCurrent.Clear(); }

        internal static void Clear()
        {
            sPending.Clear();
            sCurrent.Clear();
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Take(text); }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return text; }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public class GUIStyle { }

    public class GUISkin : Object { }
}
