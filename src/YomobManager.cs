/*
 * Wraps the TGSDK ad SDK as a scene singleton. Start initialises the SDK, and the init callback
 * runs PreloadAd, which installs every ad callback before preloading. Show sends incentivized ads
 * through ShowAd, recording AdNetworksManager.WayofWatch first, and sends interstitials through
 * ShowInterstitial, each mapping a WAY_OF_WATCH to a scene id. A reward is granted only when the
 * reward-success callback has set RewardAd before the close callback runs. Pause and resume go
 * through AdNetworksManager around showing.
 */
using UnityEngine;
using Together;
using System;

public class YomobManager : MonoBehaviour
{
	public const string APP_ID = "YOUR_TGSDK_APP_ID";

	[HideInInspector]
	public bool GOING_LIVE = true;
	
	/// <summary>
	/// Holds the instance from the latest Awake and becomes null when any instance is destroyed,
	/// which is what IsInitialized tests.
	/// </summary>
	private static YomobManager _instance;

	public string DebugInfo1 = string.Empty;
	public string DebugPreload;
	/// <summary>
	/// Set by reward success, and cleared on reward failure or after the close callback grants the
	/// reward.
	/// </summary>
	public bool RewardAd = false;

	public string DebugShowInfo;

	public static YomobManager GetSingleton()
	{
		return _instance;
	}
	
	public static bool IsInitialized()
	{
		return _instance != null;
	}

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}

	void Start()
	{
        
        TGSDK.SetDebugModel(false);

        // Preloading must wait for initialisation, so this callback is set before Initialize is
        // called.
        TGSDK.SDKInitFinishedCallback = delegate(string msg)
		{
			Debug.Log("TGSDK finished : " + msg);
            PreloadAd();
        };

        TGSDK.Initialize(YomobManager.APP_ID);
	}

	/// <summary>
	/// Assigns each callback rather than adding to it, so calling again replaces the earlier
	/// handlers.
	/// </summary>
	public void PreloadAd()
	{
		TGSDK.PreloadAdSuccessCallback = delegate(string msg)
        {
            DebugPreload = "PreloadAdSuccessCallback : " + msg;
            string[] arr = System.Text.RegularExpressions.Regex.Split(msg, ",", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        };

        TGSDK.PreloadAdFailedCallback = delegate(string msg)
        {           
        };
        
            TGSDK.CPAdLoadedCallback = delegate(string msg)
			{

		};
		
			TGSDK.VideoAdLoadedCallback = delegate(string msg)
		    {

		};

            // A shown ad closes the connecting indicator opened by ShowAd and pauses through
            // AdNetworksManager; a failed show closes it and resumes instead.
            TGSDK.AdShowSuccessCallback = delegate(string msg) {
            Utility.CloseConnecting(PBMessage.MsgType.SC_SHOW_CONNECTION);
            AdNetworksManager.GetSingleton().Pause();
        };

        TGSDK.AdShowFailedCallback = delegate(string msg) {
            Utility.CloseConnecting(PBMessage.MsgType.SC_SHOW_CONNECTION);
            AdNetworksManager.GetSingleton().Resume();
       };

        TGSDK.AdCompleteCallback = delegate(string msg) {
            DebugPreload += "广告播放结束";
        };

            // The reward is granted here on close, not in the reward callback, so the game resumes
            // only after the video is gone. RewardAd is set by AdRewardSuccessCallback, so a close
            // without a reward success resumes but does not grant.
            TGSDK.AdCloseCallback = delegate(string msg) {
            AdNetworksManager.GetSingleton().Resume();
            if (RewardAd)
            {
                Debug.Log("way of watch:" + AdNetworksManager.WayofWatch + ",audio_finished!!!");
                AdNetworksManager.GetSingleton().RecordWayofWatchAd();
                AdNetworksManager.GetSingleton().AdFinish(AdNetworksManager.WayofWatch);
                RewardAd = false;
            }
        };

        TGSDK.AdClickCallback = delegate(string msg) {
        };

        TGSDK.AdRewardSuccessCallback = delegate(string msg) {
            DebugPreload += "发放奖励啦";
            RewardAd = true;
        };

        TGSDK.AdRewardFailedCallback = delegate(string msg) {
            DebugPreload += "奖励发放失败";
            RewardAd = false;
        };

        TGSDK.PreloadAd();
    }
    
    /// <summary>
    /// Only logs the request; neither ad type does further work.
    /// </summary>
    public void Fetch(AD_TYPE type, string placementId = "")
	{
		Debug.Log("开始---------请求广告:" + type);
		switch (type)
		{
			case AD_TYPE.Interstitial:
				break;
			case AD_TYPE.Incentivized:
				break;
		}
	}

	/// <summary>
	/// Shows the CP view only when the SDK can show this scene and returns an image path, and
	/// reports the close right after showing.
	/// </summary>
	public void ShowInterstitial()
	{
        string id = SceneIdByType(WAY_OF_WATCH.Interstitial);
        if (TGSDK.CouldShowAd(id))
        {
                 string cpImagePath = TGSDK.GetCPImagePath(id);
                 if (cpImagePath != null)
                 {
                     DebugShowInfo = "cpImagePath : " + cpImagePath;
                     TGSDK.ShowCPView(id);
                     TGSDK.ReportCPClose(id);
                 }
        }
        else
        {
            DebugShowInfo = "Scene " + id + " could not to show";
        }
    }

    public void ShowAd(WAY_OF_WATCH way)
    {
        if (TGSDK.CouldShowAd(SceneIdByType(way)))
        {
            Utility.ShowConnectionForAdPrepare();
            TGSDK.ShowAd(SceneIdByType(way));
        }
        else
        {
            DebugShowInfo = "Scene " + SceneIdByType(way) + " could not to show";
        }
    }

    public void ShowTestView()
    {
        TGSDK.ShowTestView(SceneIdByType(WAY_OF_WATCH.Shop));
    }

    /// <summary>
    /// WayofWatch is stored before showing, so the close callback passes the same way to AdFinish.
    /// </summary>
    public void Show(AD_TYPE type, WAY_OF_WATCH watch)
	{
		switch (type)
		{
			case AD_TYPE.Incentivized:
				{
					AdNetworksManager.WayofWatch = watch;
					ShowAd(watch);

					break;
				}

			case AD_TYPE.Interstitial:
				{
					ShowInterstitial();
					break;
				}
		}
	}

	/// <summary>
	/// Only the three types with a scene id ask the SDK; IncentivezedTest and Banner report false.
	/// </summary>
	public bool IsAvailable(AD_TYPE adType, WAY_OF_WATCH way, string ads = null)
	{
		var available = false;
		switch (adType)
		{
			case AD_TYPE.Interstitial:
			case AD_TYPE.Video:
			case AD_TYPE.Incentivized:
                available = TGSDK.CouldShowAd(SceneIdByType(way));
				break;
			case AD_TYPE.IncentivezedTest:
                break;
			case AD_TYPE.Banner:
				break;
		}

		return available;
	}

	/// <summary>
	/// Maps each watch reason to its SDK scene id; any other value gives String.Empty.
	/// </summary>
	public string SceneIdByType(WAY_OF_WATCH way)
	{
		switch (way)
		{
			case WAY_OF_WATCH.Roulette:
				return "YOUR_ROULETTE_SCENE_ID";
			case WAY_OF_WATCH.Shop:
				return "YOUR_SHOP_SCENE_ID";
			case WAY_OF_WATCH.CottageShop:
                return "YOUR_COTTAGE_SHOP_SCENE_ID";
			case WAY_OF_WATCH.Revive:
				return "YOUR_REVIVE_SCENE_ID";
			case WAY_OF_WATCH.FreeCoinWithNoMoney:
				return "YOUR_FREE_COIN_SCENE_ID";
			case WAY_OF_WATCH.RefreshMission:
				return "YOUR_REFRESH_MISSION_SCENE_ID";
			case WAY_OF_WATCH.HeroTrail:
				return "YOUR_HERO_TRAIL_SCENE_ID";
			case WAY_OF_WATCH.invincible:
				return "YOUR_INVINCIBLE_SCENE_ID";
            case WAY_OF_WATCH.Interstitial:
                return "YOUR_INTERSTITIAL_SCENE_ID";
            default:
                return String.Empty;
        }
	}

}
