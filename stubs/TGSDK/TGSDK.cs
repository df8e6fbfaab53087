// Stands in for the TGSDK ads SDK (namespace Together). After Initialize an ad is ready for every
// scene; ShowAd fires the show, complete, reward and close callbacks in that order, at once. No image
// ads (CP views) ship, so GetCPImagePath gives null.
using System;
using UnityEngine;

namespace Together
{
    public class TGSDK
    {
        public static Action<string> SDKInitFinishedCallback;
        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> CPAdLoadedCallback;
        public static Action<string> VideoAdLoadedCallback;
        public static Action<string> AdShowSuccessCallback;
        public static Action<string> AdShowFailedCallback;
        public static Action<string> AdCompleteCallback;
        public static Action<string> AdCloseCallback;
        public static Action<string> AdClickCallback;
        public static Action<string> AdRewardSuccessCallback;
        public static Action<string> AdRewardFailedCallback;

        static bool initialized;
        static bool debugMode;

        public static void SetDebugModel(bool debug)
        {
            debugMode = debug;
        }

        public static void Initialize(string appId)
        {
            Debug.Log("TGSDK: initialised " + appId + (debugMode ? " (debug)" : ""));
            initialized = true;
            Call(SDKInitFinishedCallback, appId);
        }

        public static void PreloadAd()
        {
            // This reports success at once, with an empty message, and loads nothing, whereas the
            // real SDK fetches ads and reports each result when loading finishes or fails.
            Call(PreloadAdSuccessCallback, string.Empty);
        }

        public static bool CouldShowAd(string sceneId)
        {
            return initialized;
        }

        public static void ShowAd(string sceneId)
        {
            if (!initialized)
            {
                Call(AdShowFailedCallback, sceneId);
                return;
            }
            Debug.Log("TGSDK: ad shown for scene " + sceneId);
            Call(AdShowSuccessCallback, sceneId);
            Call(AdCompleteCallback, sceneId);
            Call(AdRewardSuccessCallback, sceneId);
            Call(AdCloseCallback, sceneId);
        }

        public static string GetCPImagePath(string sceneId)
        {
            return null;
        }

        public static void ShowCPView(string sceneId)
        {
            Debug.Log("TGSDK: no image ad for scene " + sceneId);
        }

        public static void ReportCPClose(string sceneId)
        {
        }

        public static void ShowTestView(string sceneId)
        {
            Debug.Log("TGSDK: test view for scene " + sceneId);
        }

        static void Call(Action<string> callback, string message)
        {
            if (callback != null)
            {
                callback(message);
            }
        }
    }
}
