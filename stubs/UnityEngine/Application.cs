// Stand-in for the Unity engine: Application (paths, platform and language from settings; scene loads add nothing)
// and Debug (writes to the console). Plain code that lets the game's code run on Mono; not a rebuilt engine.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string Env(string name) { var v = Environment.GetEnvironmentVariable(name); return string.IsNullOrEmpty(v) ? null : v; }

        public static string persistentDataPath
        {
            get
            {
                string p = Env("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Program");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); } }

        public static RuntimePlatform platform { get { return EngineLoop.Platform; } }
        public static SystemLanguage systemLanguage { get { return EngineLoop.SystemLanguage; } }

        public static void Quit() { Debug.Log("Application.Quit"); EngineLoop.QuitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        // Scenes add nothing: loading one (at the end of the frame, as Unity does) destroys every root object
        // not kept by DontDestroyOnLoad.
        internal static string pendingLevel;
        public static void LoadLevel(string name) { pendingLevel = name; }
        internal static void FinishLoadLevel()
        {
            if (pendingLevel == null) return;
            foreach (var go in EngineLoop.objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && !go.keepOnLoad) EngineLoop.DestroyNow(go);
            pendingLevel = null;
        }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return new AsyncOperation(); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18,
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = Hugarian,
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }
}
