// Stand-in for the Unity engine: immediate-mode GUI as the debug window uses it. What the last frame's
// OnGUI drew is kept (Drawn, not a Unity member: a line each, rects in GUI coordinates, y down from the
// top, window-relative inside a window); a touch released inside a button's rect makes it answer true in
// the release's event pass, which Unity runs before the repaint pass.
// GUIUtility.systemCopyBuffer is the clipboard; what is put on it is logged.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static readonly List<string> Drawn = new List<string>();
        static readonly List<string> drawing = new List<string>();
        static Rect? window;
        static bool released;
        public delegate void WindowFunction(int id);

        static void Draw(string kind, Rect r, string text)
        {
            drawing.Add((window == null ? "" : "  ") + kind + " (" + r.x + ", " + r.y + ", " + r.width + ", " + r.height + "): " + text);
        }

        internal static void Frame(System.Action onGUI)
        {
            if (Input.GetMouseButtonUp(0))
            {
                released = true;
                onGUI();
                released = false;
                EndFrame();
            }
            onGUI();
            EndFrame();
        }

        internal static void EndFrame()
        {
            Drawn.Clear();
            Drawn.AddRange(drawing);
            drawing.Clear();
            window = null;
        }

        public static bool Button(Rect position, string text)
        {
            Draw("button", position, text);
            Rect w = window ?? new Rect(0, 0, 0, 0);
            float x = Input.mousePosition.x - w.x, y = Screen.height - Input.mousePosition.y - w.y;
            return released && x >= position.x && x < position.xMax && y >= position.y && y < position.y + position.height;
        }

        public static void Label(Rect position, string text) { Draw("label", position, text); }

        public static string TextField(Rect position, string text, int maxLength)
        {
            Draw("field", position, text);
            return text;
        }

        public static Rect Window(int id, Rect rect, WindowFunction func, string title)
        {
            Draw("window", rect, title);
            window = rect;
            func(id);
            window = null;
            return rect;
        }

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
