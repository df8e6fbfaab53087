// Stand-in for the Unity engine: web requests. No network call goes out: every request completes at once
// with an error. Plain code that lets the game's code run on Mono; not a rebuilt engine.
using System;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public readonly string url;
        public WWW(string url) { this.url = url; Debug.Log("WWW " + url + " (no network)"); }
        public override bool keepWaiting { get { return false; } }
        public string error { get { return "no network"; } }
        public string text { get { return ""; } }
        public byte[] bytes { get { return new byte[0]; } }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public string url { get; set; }
        public UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string url) { return new UnityWebRequest(url); }
        public void Dispose() { }
    }
}

// uGUI's namespace, imported by src/FaceBookManager.cs; nothing in it is called.
namespace UnityEngine.UI
{
    internal static class Placeholder
    {
    }
}
