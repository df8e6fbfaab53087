/*
 * Wraps the Facebook SDK calls the game makes; JsonUtility fills the reply shapes declared here,
 * and FaceBookManager runs every request through Login before issuing it. Results go to the game's
 * data proxies, and a MessageDispatcher message announces each one.
 */
using UnityEngine;
using System;
using PBMessage;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// JsonUtility fills public fields whose names match the JSON keys, so a renamed field is left at
/// its default.
/// </summary>
[Serializable]
public class LikeJsonData : System.Object
{
    public LikeData engagement;

    public string id;
}
[Serializable]
public class LikeData : System.Object
{
    public int count;

    public string social_sentence;
}
[Serializable]
public class FriendJsonData : System.Object
{
    public FBFriend friends;

    public string id;

}
/// <summary>
/// Invite reads only summary.total_count from this.
/// </summary>
[Serializable]
public class FBFriend
{
    public string[] data;
    public Summary summary;
}
[Serializable]
public class Summary
{
    public int total_count;
}

/// <summary>
/// Login reads id and name into this; friends is not requested there.
/// </summary>
[Serializable]
public class FriendListJsonData : System.Object
{
    public string name;

    public string id;

    public Friends friends;

}
[Serializable]
public class Friends
{
    public FriendData[] data;
}
[Serializable]
public class FriendData
{
    public string id;
    public string name;
}

/// <summary>
/// The game's calls to Facebook. Each goes through a login, which links the player's account.
/// </summary>
public class FaceBookManager : SingletonMonoBehaviour<FaceBookManager>
{
    /// <summary>
    /// Shares the page with the platform's share image; a completed share counts as the player's share.
    /// </summary>
    public void Share()
    {
        // iOS builds get the iOS image; any other platform, the editor included, gets the Android
        // one.
        string image = Application.platform == RuntimePlatform.IPhonePlayer ? GameDefine.SHARE_IMG_URL_IOS : GameDefine.SHARE_IMG_URL_ANDROID;
        Login(() => FB.ShareLink(new Uri(GameDefine.FACEBOOK_URL), photoURL: new Uri(image), callback: result =>
        {
            // Only a cancel is filtered out before the share is recorded, saved and announced.
            if (!result.Cancelled)
            {
                ProxyManager.playerDataProxy.FacebookShare();
                Utility.SaveData();
                MessageDispatcher.PostMessage(RSMessageType.FBShareLink);
            }
        }));
    }

    /// <summary>
    /// The invite dialog, then the count of the friends invited so far, read back.
    /// </summary>
    public void Invite()
    {
        // The friend count is read once the dialog closes, whatever its outcome, since the
        // callback ignores result.
        Login(() => FB.AppRequest("Come and play with me!", callback: result =>
            Read<FriendJsonData>("/me?fields=friends", me =>
            {
                ProxyManager.taskGameDataProxy.InviteCount = me.friends.summary.total_count;
                MessageDispatcher.PostMessage(RSMessageType.GotInviteCount);
            })));
    }

    /// <summary>
    /// The page's like count, read back.
    /// </summary>
    public void ReadLikeCount()
    {
        // The reply's engagement.count becomes LikeCount before the message goes out.
        Login(() => Read<LikeJsonData>("/?id=" + GameDefine.FACEBOOK_URL + "&fields=engagement", page =>
        {
            ProxyManager.taskGameDataProxy.LikeCount = page.engagement.count;
            MessageDispatcher.PostMessage(RSMessageType.GotLikeCount);
        }));
    }

    /// <summary>
    /// Continues with then once the SDK is initialized and a user is logged in. Init re-enters this
    /// method, and an open session runs then at once. A fresh login first reads the user's id and
    /// name and sets them as the Facebook account. If the login ends without a session, then never
    /// runs.
    /// </summary>
    private void Login(Action then)
    {
        if (!FB.IsInitialized)
        {
            FB.Init(() => Login(then));
        }
        else if (FB.IsLoggedIn)
        {
            then();
        }
        else
        {
            FB.LogInWithReadPermissions(new[] { "public_profile", "user_friends" }, login =>
            {
                if (FB.IsLoggedIn)
                {
                    Read<FriendListJsonData>("/me?fields=id,name", me =>
                    {
                        AccountManager.Instance.SetAccount(me.id, GameAccountType.Facebook, me.name);
                        then();
                    });
                }
            });
        }
    }

    /// <summary>
    /// Sends a GET and hands then the object JsonUtility builds from the raw reply text.
    /// </summary>
    private static void Read<T>(string query, Action<T> then)
    {
        FB.API(query, HttpMethod.GET, result => then(JsonUtility.FromJson<T>(result.RawResult)));
    }
}
