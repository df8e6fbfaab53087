// Stands in for the game's server (HttpNetManager.URL): a small HTTP server on this machine, on a free
// port. It answers the VIP check (opcode 6, MsgType.RequestVIPInfo) from the subscription receipts it is
// sent, gzipped, one a line: the VIP type of the subscription in force (diamond before gold) and its time
// left in milliseconds, gzipped as "type time"; none in force answers "0 0". Any other request gets 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameServer
{
    public class StandInServer
    {
        // The subscriptions the game sells, by product id: the VIP type each gives, for a month.
        static readonly Dictionary<string, int> vipTypes = new Dictionary<string, int>
        {
            { "com.lannomex.runmusic.yx.kerdos", 1 },
            { "com.lannomex.runmusic.yx.reist", 2 },
        };
        const long Month = 30L * 24 * 3600 * 1000;

        readonly HttpListener listener = new HttpListener();
        public string Url { get; private set; }

        public StandInServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/gameserver/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            listener.BeginGetContext(Answer, null);
        }

        void Answer(IAsyncResult result)
        {
            HttpListenerContext context = listener.EndGetContext(result);
            listener.BeginGetContext(Answer, null);
            using (HttpListenerResponse response = context.Response)
            {
                if (context.Request.Headers["opcode"] != "6")
                {
                    response.StatusCode = 404;
                    return;
                }
                string receipts;
                using (StreamReader reader = new StreamReader(new GZipStream(context.Request.InputStream, CompressionMode.Decompress)))
                {
                    receipts = reader.ReadToEnd();
                }
                int type = 0;
                long left = 0;
                foreach (string line in receipts.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    JObject receipt = JObject.Parse(line);
                    int vip;
                    long time = (long)receipt["PurchaseTime"] + Month - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                    if (vipTypes.TryGetValue((string)receipt["ProductId"], out vip) && time > 0 && (vip > type || vip == type && time > left))
                    {
                        type = vip;
                        left = time;
                    }
                }
                Debug.Log("GameServer: VIP check of " + context.Request.Headers["playerId"] + ": type " + type + ", " + left + " ms left");
                byte[] reply = Encoding.UTF8.GetBytes(type + " " + left);
                MemoryStream zipped = new MemoryStream();
                using (GZipStream gzip = new GZipStream(zipped, CompressionMode.Compress))
                {
                    gzip.Write(reply, 0, reply.Length);
                }
                response.ContentLength64 = zipped.ToArray().Length;
                response.OutputStream.Write(zipped.ToArray(), 0, (int)response.ContentLength64);
            }
        }
    }
}
