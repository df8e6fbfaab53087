// Stand-in for the Unity engine: immediate-mode GUI as the debug window uses it. Nothing is drawn;
// GUI.Press(label) (not a Unity member) makes the next GUI.Button with that label answer true.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        internal static readonly List<string> pressed = new List<string>();
        public delegate void WindowFunction(int id);

        public static void Press(string label) { pressed.Add(label); }
        public static bool Button(Rect position, string text) { return pressed.Remove(text); }
        public static void Label(Rect position, string text) { }
        public static string TextField(Rect position, string text, int maxLength) { return text; }
        public static Rect Window(int id, Rect rect, WindowFunction func, string title) { func(id); return rect; }
        public static void DragWindow() { }
    }
}
