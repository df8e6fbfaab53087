// Stands in for the Facebook SDK for Unity (namespace Facebook.Unity), a sign-in and social service; not rebuilt.
// Init and login answer at once with a local user (this machine's user name); a shared link completes. The invite
// dialog sends to the friends named in the setting FACEBOOK_INVITE_FRIENDS (comma-separated; none by default, and
// then the dialog is cancelled). The Graph answers from this state: "/me" with the user, "fields=friends" with the
// friends invited so far, "fields=engagement" with the count of the page's likers named in FACEBOOK_PAGE_LIKERS
// (none by default).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { GET, POST, DELETE }

    public static class FB
    {
        static readonly HashSet<string> invited = new HashSet<string>();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            IsLoggedIn = true;
            Debug.Log("FB: logged in as " + Environment.UserName);
            callback?.Invoke(new Result());
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("FB: shared " + contentURL + " with the image " + photoURL);
            callback?.Invoke(new Result());
        }

        public static void AppRequest(string message, FacebookDelegate<IAppRequestResult> callback = null)
        {
            string[] chosen = Setting("FACEBOOK_INVITE_FRIENDS");
            invited.UnionWith(chosen);
            Debug.Log("FB: invited [" + string.Join(", ", chosen) + "]: " + message);
            callback?.Invoke(new Result { Cancelled = chosen.Length == 0 });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            object reply = new { id = Environment.UserName, name = Environment.UserName };
            if (query.Contains("fields=friends"))
            {
                reply = new { id = Environment.UserName, friends = new { data = invited, summary = new { total_count = invited.Count } } };
            }
            else if (query.Contains("fields=engagement"))
            {
                reply = new { engagement = new { count = Setting("FACEBOOK_PAGE_LIKERS").Length } };
            }
            callback?.Invoke(new Result { RawResult = JsonConvert.SerializeObject(reply) });
        }

        static string[] Setting(string name)
        {
            return (Environment.GetEnvironmentVariable(name) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
