using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's driver, the object of the boot scene: it creates the managers, loads the texts, the
/// save and the tables, and drives the state machine every frame. The start screen (GameStart)
/// waits for InitCompleted, then asks for the resource update, which has nothing to fetch.
/// </summary>
public class DriverManager : MonoBehaviour
{
    private static DriverManager _instance;

    public static bool InitCompleted = false;
    public static bool UpdateResourcesComplete = false;

    public static string MobileDeviceId = string.Empty;
    public static bool LoginState = false;
    public static bool RateUsCancel = false;
    public static bool BindFbCancel = false;
    public static int ShowWeekHero = 0;
    public static int ShowWeekHeroRoutte = 0;
    /// <summary>
    /// Whether the third-party share buttons show; an online parameter, off without the service.
    /// </summary>
    public static bool ThirdPartyShare = false;

    public const string PREFS_KEY_DEVICE_ID = "DeviceId";

    /// <summary>
    /// The slow motion of the hero's first hits.
    /// </summary>
    public float TimeScale = 0.5f;

    /// <summary>
    /// The free-coin roulette's cool-down.
    /// </summary>
    public CountDown CountDown;

    public static DriverManager GetSingleton()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);

        InitCompleted = false;
        UpdateResourcesComplete = false;
        MobileDeviceId = GetDeviceId();
        // A new game starts with no tutorial lock held.
        EventLockerManager.GetSingleton().OpenAll();

        CreateManagers();

        // The start screen shows its texts on its first frame.
        ExternalTextManager.GetSingleton().LoadBaseTextSet(LanguageManager.GetSingleton().GetLanguageIndex());

        StateManager.GetSingleton().SetNextState(GAMESTATE.GAME_STATE_LOGO);
    }

    IEnumerator Start()
    {
        // One frame, so every manager has run its own Start (the store's Instance is set there).
        yield return null;

        // The save from disk (unless the start screen is to load it later), then the tables and
        // the proxies built on both.
        if (!BaseDataManager.GetSingleton().LoadDataDelay)
        {
            PlayerDataPrefs.GetSingleton().LoadPlayerData();
        }
        ProxyManager.InitDataProxy();
        // Products the store reports as owned are granted again.
        ProxyManager.heroGameDataProxy.RestoreHeroWithIAP();

        InitCompleted = true;
    }

    void Update()
    {
        StateManager.GetSingleton().Update();
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    /// <summary>
    /// The managers the boot scene held: components of this object, the UI root with the panel
    /// manager, the roulette's count-down and the debug window.
    /// </summary>
    private void CreateManagers()
    {
        gameObject.AddComponent<LanguageManager>();
        gameObject.AddComponent<PlayerGuideManager>();
        gameObject.AddComponent<AnalyticsManager>();
        gameObject.AddComponent<GameAnalyticsManager>();
        gameObject.AddComponent<HttpNetManager>();
        gameObject.AddComponent<IAPManager>();
        gameObject.AddComponent<AdNetworksManager>();
        gameObject.AddComponent<YomobManager>();
        gameObject.AddComponent<TimeManager>();
        gameObject.AddComponent<ScenseManager>();
        gameObject.AddComponent<CameraManager>();
        gameObject.AddComponent<BattleManager>();

        GameObject uiRoot = new GameObject(UIPanelManager.UIRootName);
        DontDestroyOnLoad(uiRoot);
        uiRoot.AddComponent<UIPanelManager>();

        GameObject countDown = new GameObject("CountDown");
        countDown.transform.SetParent(transform, false);
        CountDown = countDown.AddComponent<CountDown>();

        // Built inactive so its reporter is in place before it wakes; its overlay shows off phones.
        GameObject debug = new GameObject("DebugInfoWindow");
        debug.SetActive(false);
        debug.transform.SetParent(transform, false);
        DebugInfoWindow window = debug.AddComponent<DebugInfoWindow>();
        window.reporter = new GameObject("Reporter");
        window.reporter.transform.SetParent(debug.transform, false);
        window.DebugOverlay = true;
        debug.SetActive(true);
    }

    /// <summary>
    /// The resource update: nothing is fetched (no network), so it completes at once and the start
    /// screen may start.
    /// </summary>
    public void StartHotUpdate()
    {
        UpdateResourcesComplete = true;
        if (GameStart.IsInitialized())
        {
            GameStart.GetSingleton().LoadingFinish();
        }
    }

    /// <summary>
    /// Takes a picture of the screen at the end of the frame and hands it to the capture panel.
    /// </summary>
    public IEnumerator CaptureDisplayPanelScreenShotTexture()
    {
        yield return new WaitForEndOfFrame();

        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        if (UICapture.IsInitialized())
        {
            UICapture.GetSingleton().SetDisplayPanelScreenShotTexture(texture);
        }
    }

    /// <summary>
    /// The platform number sent with the account: 1 Android, 2 iOS, 0 other.
    /// </summary>
    public int GetPlatform()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return 1;
            case RuntimePlatform.IPhonePlayer:
                return 2;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Asks for the online parameters while the game runs; without the service the current values
    /// stay.
    /// </summary>
    public void RequestUnmengParamOnlineRuntime()
    {
        Debug.Log("online parameters: no service, values kept");
    }

    /// <summary>
    /// Reads the online parameters; without the service the defaults stay.
    /// </summary>
    public void LoadOnlineParams()
    {
        Debug.Log("online parameters: no service, defaults kept");
    }

    /// <summary>
    /// An id for this device, made once and kept in the prefs.
    /// </summary>
    private static string GetDeviceId()
    {
        string id = PlayerPrefs.GetString(PREFS_KEY_DEVICE_ID, string.Empty);
        if (string.IsNullOrEmpty(id))
        {
            id = Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString(PREFS_KEY_DEVICE_ID, id);
            PlayerPrefs.Save();
        }
        return id;
    }
}
