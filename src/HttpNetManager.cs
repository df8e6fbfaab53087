/*
 * Acts as a per-scene hub for HTTP-driven game events. Other code queues message types with
 * AddMsgType, and Update drains that queue once per frame on the main thread. For each type it
 * updates player data, posts dispatcher messages or shows popups. GetHttpMessage creates message
 * objects lazily and caches one per type, and OnDestroy tears them down along with the static
 * Instance. Awake assigns both Instance and URL, so it has to run before other code relies on
 * either.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using ICSharpCode.SharpZipLib.GZip;
using System.Threading;
using PBMessage;

public class HttpNetManager : MonoBehaviour {
    public delegate void CallBackSuccess(byte[] data);
    public delegate void CallBackFailed(string error);
    public const string OPCODE = "opcode";
    public const string PLAYER_ID = "playerId";
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before the component wakes and after it
    /// is destroyed.
    /// </summary>
    public static HttpNetManager Instance;

    /// <summary>
    /// Initial value only. Awake always overwrites it, picking one of two hosts by
    /// GameDefine.IsOuterNetwork and then letting the GAME_SERVER_URL environment variable take
    /// precedence when that variable is set.
    /// </summary>
    public static string URL = "http://203.0.113.10:80/gameserver/";   // 外网
    /// <summary>
    /// Holds one cached message object per MsgType. GetHttpMessage fills it lazily, and OnDestroy
    /// calls Destroy on every entry.
    /// </summary>
    private Dictionary<MsgType, BaseHttpMsg> HttpMessageContainer = new Dictionary<MsgType, BaseHttpMsg>();
    public List<Thread> MultiThreadContainer = new List<Thread>();

    /// <summary>
    /// Queue of pending types for Update. AddMsgType keeps it free of duplicates, and Update
    /// empties it after each pass.
    /// </summary>
    public List<MsgType> MessageTypeList = new List<MsgType>();
    public int NetConnectingState = 0;
    public bool NetConnectionFailed = false;
    /// <summary>
    /// Static so it can be raised without a reference to the instance. Update logs it, reports a
    /// NetworkError analytics event and resets it, so each raise produces one event.
    /// </summary>
    public static bool NetworkConnectionError = false;
    /// <summary>
    /// Selects which branch of the RequestLEShopTime case runs in Update, which sets it back to
    /// false after taking the true branch.
    /// </summary>
    public bool HttpQuery = false;

    void Awake()
    {
        Instance = this;

        if (GameDefine.IsOuterNetwork) {
            URL = "http://203.0.113.10:80/gameserver/";
        } else {
            URL = "http://192.168.0.225:80/gameserver/";
        }
        // The setting points the game at a server on this machine (the example starts a stand-in).
        URL = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? URL;
        Debug.LogError(URL + "!!!!!!!!!!!");
    }

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// A type that is already queued is ignored, so each type is handled at most once per frame
    /// however often it is reported.
    /// </summary>
    public void AddMsgType(MsgType type)
    {
        if (MessageTypeList.Contains(type))
        {
            return;
        }

        MessageTypeList.Add(type);
    }

    /// <summary>
    /// Returns the cached message for type, creating it with new T() on first request. Later calls
    /// ignore T and return whatever was cached for that type. If T does not derive from
    /// BaseHttpMsg, the as-cast yields null, and that null is what gets cached.
    /// </summary>
    public BaseHttpMsg GetHttpMessage<T>(MsgType type) where T : new()
    {
        if (HttpMessageContainer.ContainsKey(type))
        {
            return HttpMessageContainer[type];

        }

        BaseHttpMsg msg = new T() as BaseHttpMsg;
        HttpMessageContainer.Add(type, msg);
        return msg;
    }

    // Update is called once per frame
    void Update () {

        if (NetworkConnectionError)
        {
            Debug.Log("网络连接错误");
            AnalyticsManager.GetSingleton().OnEvent("NetworkError");
            NetworkConnectionError = false;
        }

        if (MessageTypeList.Count == 0)
        {
            return;
        }

        // The count is taken once, so any type appended by a handler during this loop is not
        // visited and is then removed by the Clear at the end.
        int count = MessageTypeList.Count;
        MsgType type = MsgType.NeedServerIdConfirm;
        for (int i = 0; i < count; i++)
        {
            type = MessageTypeList[i];
            switch (type)
            {
                case MsgType.LeaderBoardRankHigestScoreConfirm:  // fall through
                case MsgType.LeaderBoardRankTheMostStarsConfirm: // fall through
                case MsgType.NeedServerIdConfirm:
                    break;
                case MsgType.GameDataSyncConfirm:
                    Debug.Log("2000000007");
                    ProxyManager.InitDataProxy();
                    Debug.Log("recored");
                    break;
                case MsgType.RequestShopDiscount:
                    MessageDispatcher.PostMessage(RSMessageType.UpdateDiscount); // 折扣
                    break;
                case MsgType.LogInConfirm:
                    Utility.ShowPopMessage(TEXT_DEFINES.ID.GUI_text_283);
                    break;
                case MsgType.RedeemCodeConfirm:
                    // A nonzero AddCoinsByRedeemCode means the code was accepted, and that amount
                    // is granted with a gold-drop sound event. Zero shows the invalid-code popup
                    // instead.
                    if (ProxyManager.playerDataProxy.AddCoinsByRedeemCode != 0)
                    {
                        ProxyManager.playerDataProxy.AddGoldByRedeemCode(
                            ProxyManager.playerDataProxy.AddCoinsByRedeemCode,
                            "event:/SFX/GoldDrop");
                    }
                    else
                    {
                        Debug.Log("无效");
                        Utility.ShowPopMessage(TEXT_DEFINES.ID.GUI_text_322);
                    }
                    break;
                case MsgType.ApplyAdcColonyReward:
                    // The flag is cleared before the reward is applied, so each successful
                    // activation fills the power only once.
                    if (ProxyManager.playerDataProxy.VipActiviteSuccess)
                    {
                        ProxyManager.playerDataProxy.VipActiviteSuccess = false;
                        ProxyManager.playerDataProxy.FullVIPower();
                        PlayerDataPrefs.GetSingleton().GetPlayerData().VipDailyReward = false;
                    }
                    break;
                case MsgType.RequestVIPInfo:
                    {
                        long day = 0;
                        long hour = 0;
                        long minute = 0;
                        long second = 0;
                        long msecond = 0;
                        // FormatTime splits the remaining VIP time into day to millisecond parts,
                        // which only the log line below uses.
                        Utility.FormatTime(ProxyManager.playerDataProxy.VIPRemainingTime, out day, out hour, out minute, out second, out msecond);
                        Debug.Log("VIP_____day:" + day + ",hour:" + hour + ",minute:" + minute + ",second:" + second);

                        // The daily-reward check runs only while the trial flag is off. When the
                        // flag is on, the next block resets it, marks the daily reward and saves.
                        if (!ProxyManager.playerDataProxy.ActiviteTripVIP)
                        {
                            ProxyManager.playerDataProxy.CheckVIPDailyReward(); 
                        }
                        

                        if (ProxyManager.playerDataProxy.ActiviteTripVIP)
                        {
                            ProxyManager.playerDataProxy.ActiviteTripVIP = false;
                            PlayerDataPrefs.GetSingleton().GetPlayerData().VipDailyReward = true;
                            Utility.SaveData();
                            Debug.Log("############    试用VIP   ################");
                        }

                        // The Android VIP panel is refreshed only if it exists and is currently
                        // open.
                        if (UIAndroidVIPSubscription.IsInitialized() && UIPanelManager.Instance.IsUIOpened("UIPopup_vip_android"))
                        {
                            UIAndroidVIPSubscription.GetSingleton().UpdateState(true);
                        }
                    }
                    break;
                case MsgType.RequestLEShopTime:
                    // With HttpQuery set, the response only closes the event building once its
                    // remaining time is zero. Otherwise it counts as a player request: zero shows
                    // a popup, and any other value refreshes discounts and opens the cottage.
                    if (HttpQuery)
                    {
                        if (ProxyManager.playerDataProxy.SpecialCottageRemainingTime == 0)
                        {
                            TownBuilding building = BuildingManager.GetSingleton().GetBuildingByType(TownElementType.EventLatestActivity);
                            building.CloseBuilding();
                        }
                        else
                        {
                            // do nothing
                        }
                        HttpQuery = false;
                    }
                    else
                    {
                        if (ProxyManager.playerDataProxy.SpecialCottageRemainingTime == 0)
                        {
                            Utility.ShowPopMessage(TEXT_DEFINES.ID.GUI_text_237);
                        }
                        else
                        {
                            ProxyManager.playerDataProxy.RequestShopDiscount();
                            UITown.GetSingleton().OpenEventActivityCottage(ProxyManager.playerDataProxy.SpecialCottageId, ENTER_TYPE.EVENT_LATEST_ACTIVITY);
                        }
                    }
                    break;
                case MsgType.NewUserTimingTaskConfirm:
                    break;
                case MsgType.LeaderBoardRankHigestScore:
                    MessageDispatcher.PostMessage(RSMessageType.InitRankHigestScoreItem);
                    break;
                case MsgType.LeaderBoardRankTheMostStars:
                    MessageDispatcher.PostMessage(RSMessageType.InitRankStarsItem);
                    break;
                case MsgType.LeaderBoardRankMostHeroes:
                    MessageDispatcher.PostMessage(RSMessageType.InitRankHeroesItem);
                    break;
            }
        }
        MessageTypeList.Clear();
	}

    //微端使用，暂时屏蔽
    public void RequestGameDataSync()
    {
    }

    public void PopMessageClick()
    {
        RequestGameDataSync();
        UIPanelManager.Instance.OpenUI("UIBindFbAward");
    }

    void OnDestroy()
    {
        Debug.Log("http destroy");
        MessageTypeList.Clear();
        // Each cached message gets Destroy before the dictionary is emptied. Instance is cleared
        // last, so later static access sees null.
        foreach (var msg in HttpMessageContainer.Values)
        {
            msg.Destroy();
        }
        HttpMessageContainer.Clear();
        Instance = null;
    }
}
