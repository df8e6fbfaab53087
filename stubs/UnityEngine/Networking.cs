// Stand-in for the Unity engine: web requests. A request to this machine (the game server stand-in) goes
// out through System.Net and completes at once; every other request completes at once with an error, no
// network call going out. Plain code that lets the game's code run on Mono; not a rebuilt engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public readonly string url;
        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            bytes = new byte[0];
            if (!new Uri(url).IsLoopback)
            {
                Debug.Log("WWW " + url + " (no network)");
                error = "no network";
                return;
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Proxy = null;
                request.KeepAlive = false;
                foreach (KeyValuePair<string, string> header in headers ?? new Dictionary<string, string>())
                {
                    request.Headers[header.Key] = header.Value;
                }
                if (postData != null)
                {
                    request.Method = "POST";
                    using (Stream body = request.GetRequestStream())
                    {
                        body.Write(postData, 0, postData.Length);
                    }
                }
                using (WebResponse response = request.GetResponse())
                using (MemoryStream reply = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(reply);
                    bytes = reply.ToArray();
                }
            }
            catch (WebException e)
            {
                error = e.Message;
            }
        }

        public override bool keepWaiting { get { return false; } }
        public string error { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public byte[] bytes { get; private set; }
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
