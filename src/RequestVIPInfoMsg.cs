using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using PBMessage;
using UnityEngine;

/// <summary>
/// The VIP check (MsgType.RequestVIPInfo): posts the subscription receipts the player holds, one a
/// line and gzipped, to the game server, which answers "type time" gzipped: the VIP type in force and
/// its time left in milliseconds. The reply goes on to HttpNetManager's Update; a failure is a network
/// error.
/// </summary>
public class RequestVIPInfoMsg : BaseHttpMsg
{
    public void Send()
    {
        HttpNetManager.Instance.StartCoroutine(Post());
    }

    IEnumerator Post()
    {
        PlayerData data = PlayerDataPrefs.GetSingleton().GetPlayerData();
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers[HttpNetManager.OPCODE] = ((int)MsgType.RequestVIPInfo).ToString();
        headers[HttpNetManager.PLAYER_ID] = DriverManager.MobileDeviceId;
        MemoryStream body = new MemoryStream();
        GZip.Compress(new MemoryStream(Encoding.UTF8.GetBytes(string.Join("\n", data.VIPReceipts.ToArray()))), body, false);

        WWW www = new WWW(HttpNetManager.URL, body.ToArray(), headers);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("RequestVIPInfo: " + www.error);
            HttpNetManager.NetworkConnectionError = true;
            yield break;
        }

        MemoryStream reply = new MemoryStream();
        GZip.Decompress(new MemoryStream(www.bytes), reply, false);
        string[] answer = Encoding.UTF8.GetString(reply.ToArray()).Split(' ');
        ProxyManager.playerDataProxy.VIPType = data.VIPType = int.Parse(answer[0]);
        ProxyManager.playerDataProxy.VIPRemainingTime = long.Parse(answer[1]);
        MessageDispatcher.PostMessage(RSMessageType.PowerChange);
        Utility.SaveData();
        HttpNetManager.Instance.AddMsgType(MsgType.RequestVIPInfo);
    }
}
