// Stand-in for the Unity engine: Time (simulated by the frame loop), Input (fed by EngineLoop.Touch) and Screen.
// Plain code that lets the game's code run on Mono; not a rebuilt engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; internal set; }

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            unscaledTime += frame;
            realtimeSinceStartup += frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = fixedTime = 0;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Input
    {
        // One step a frame: 1 pressed, 3 held, 2 released (EngineLoop.Touch queues 1 then 2; Drag 1, 3s, 2).
        internal static readonly Queue<KeyValuePair<Vector2, int>> queue = new Queue<KeyValuePair<Vector2, int>>();
        static int state; // 0 nothing
        static Vector2 point;

        internal static void NextFrame()
        {
            if (queue.Count > 0) { var step = queue.Dequeue(); point = step.Key; state = step.Value; }
            else state = 0;
        }
        internal static void Reset() { queue.Clear(); state = 0; point = Vector2.zero; }

        public static Vector3 mousePosition { get { return point; } }
        public static bool GetMouseButton(int button) { return button == 0 && (state == 1 || state == 3); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && state == 1; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && state == 2; }
        // "Fire1" is mouse button 0, as in Unity's default input settings.
        public static bool GetButton(string name) { return name == "Fire1" && GetMouseButton(0); }
        public static bool GetButtonDown(string name) { return name == "Fire1" && GetMouseButtonDown(0); }
        public static bool GetButtonUp(string name) { return name == "Fire1" && GetMouseButtonUp(0); }
    }

    public static class Screen
    {
        public static int width { get { return 1334; } }
        public static int height { get { return 750; } }
    }
}
