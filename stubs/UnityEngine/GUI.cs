// Stand-in for the Unity engine: immediate-mode GUI as the debug window uses it. Nothing is drawn;
// GUI.Press(label) (not a Unity member) makes the next GUI.Button with that label answer true.
// GUIUtility.systemCopyBuffer is the clipboard; what is put on it is logged.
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

    public static class GUIUtility
    {
        static string copyBuffer = string.Empty;
        public static string systemCopyBuffer
        {
            get { return copyBuffer; }
            set { copyBuffer = value; Debug.Log("Clipboard: " + value); }
        }
    }
}
