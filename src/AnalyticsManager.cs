/*
 * Keeps a bit mask of enabled analytics back ends and routes game events to them. Awake registers
 * the instance as the singleton, fetches the current Android activity and turns on four flags.
 * Each tracking call first checks its own flag through IsOpenAnalyticsType. OnEvent forwards event
 * names to GameAnalyticsManager and expands key/value argument pairs into one event per pair.
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour {

    public const string CHANNEL_ANDROID = "GooglePlay";
    public const string CAHNNEL_IPHONE = "IOS";
    public const string APPID = "YOUR_TALKINGDATA_APP_ID";

    private static AnalyticsManager _instance;
	
	public static AnalyticsManager GetSingleton () {
        return _instance;
    }
	
	public static bool IsInitialized () {
        return _instance != null;
    }
	
    [HideInInspector]
	public ANALYTICS_TYPE AnalyticsType;
    public string OrderId; // Prod order id for Account Transaction Report
    AndroidJavaObject activity;

    public void AddAnalyticsType(ANALYTICS_TYPE type)
    {
        // Bitwise OR, so enabling a flag twice leaves the mask unchanged.
        AnalyticsType |= type;
    }

    public bool IsOpenAnalyticsType(ANALYTICS_TYPE type)
    {
        // True only when every bit of type is set, so a combined mask such as TALKINGDATA | GA
        // needs both flags on.
        return (AnalyticsType & type) == type;
    }

    void Awake()
    {
        // GetSingleton returns the most recently awakened instance, and null before any Awake.
        _instance = this;


        AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

        AddAnalyticsType(ANALYTICS_TYPE.TALKINGDATA | ANALYTICS_TYPE.GA | ANALYTICS_TYPE.MITAVIO | ANALYTICS_TYPE.APPSFLYBER);
    }

    public void RemoveAnalyticsType(ANALYTICS_TYPE type)
    {
        // ANDing with the complement clears only the given bits and keeps all the others.
        AnalyticsType &= ~type;
    }
   
    public void SessionStart()
    {
        if (IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
        {
        }
    }

    public void SessionEnd()
    {
        if (IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
        {
        }
    }

    public void OnChargeRequest(string productName, double price, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
       
        // The id is the local time as text, so its format follows the current culture, and two
        // requests in the same second get the same id.
        OrderId = System.DateTime.Now.ToString();
    }

    public void OnChargeSuccess()
    {
    }

    public void OnEvent(string eventId)
    {
        GameAnalyticsManager.GetSingleton().OnCustomEvent(eventId);//加入GA事件
    }

    /// <summary>
    /// A call with only an event id binds to the one-argument overload above, because C# prefers
    /// the form without params expansion.
    /// </summary>
    public void OnEvent(string eventId, params object[] args)
    {
        // Arguments are read as name/value pairs, and integer division drops an odd trailing one:
        // OnEvent("buy", "item", 5, "count") sends only "buy:item:5".
        int paramsCount = args.Length / 2;

        string paramsType = string.Empty;
        object paramsValue = string.Empty;
        for (int i = 0; i < paramsCount * 2; i += 2)
        {
            // Each name must be a string, or the cast throws InvalidCastException.
            paramsType = (string)args[i];
            paramsValue = args[i + 1];
            string content = eventId + ":" + paramsType + ":" + paramsValue;
            Debug.LogError("content content:" + content);
            // Each pair becomes a separate GA event rather than one event carrying all the
            // parameters.
            GameAnalyticsManager.GetSingleton().OnCustomEvent(eventId + ":" + paramsType + ":" + paramsValue);
        }
    }

    [System.Obsolete("This method is obsoleted; use OnEvent(string eventId, params object[] args) instead!")]//此处只是个备注
    public void OnMissionBegain(string missionid)
    {
        if (IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
        {
        }
    }

    public void OnMissionComplete(string missionid)
    {
        if (IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
        {
        }
    }

    public void OnMissionFailed(string missionid, string result)
    {
        if (IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
        {
        }
    }

    public void OnItemPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        if (IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
        {
        }
    }

    public void OnItemUse(string item, int itemNumber)
    {
        if (IsOpenAnalyticsType(ANALYTICS_TYPE.TALKINGDATA))
        {
        }
    }

    public void OnEventCreateUser(string id)
    {
    }

    public void OnEventLogin()
    {
    }

    public void OnEventCompleteGuide()
    {
    }

    public void OnEventPurchase(float revenue)
    {
        Debug.Log ("OnEventPurchase");
    }

    public void StartLevel(string name)
    {
    }

    public void FinishedLevel(string name)
    {
    }

    public void FailedLevel(string name)
    {
    }

    public void Buy(string paramsdata)
    {
    }

    public void Use(string paramsdata)
    {
    }

    public void Pay(string paramsdata)
    {
    }

    public void OnEventSingle(string paramsdata)
    {
    }

    public void OnEventMulti(string eventName, string paramsdata)
    {
    }

    void OnDestroy()
    {
        SessionEnd();
    }
}
