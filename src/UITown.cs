using UnityEngine;

/// <summary>
/// The town's buttons: the map and the panels reached from the town, each behind its lockable
/// event where it has one. The town layer itself is not a main panel.
/// </summary>
public class UITown : UIPanelBase
{
    public const string UIName = "UITown";

    public UIButton ButtonMap;
    public UIButton ButtonShop;
    public UIButton ButtonHero;
    public UIButton ButtonDailyMission;
    public UIButton ButtonDailyBonus;
    public UIButton ButtonAchievement;
    public UIButton ButtonMail;
    public UIButton ButtonSocial;
    public UIButton ButtonInfinite;
    public UIButton ButtonPower;
    public UIButton ButtonFreeCoin;
    public UIButton ButtonVIP;
    /// <summary>
    /// The hint that the town can be scrolled, shown while CheckScrollGuideFlag is set.
    /// </summary>
    public GameObject ObjScrollGuide;

    public bool CheckScrollGuideFlag = false;

    private static UITown _instance;

    public static UITown GetSingleton()
    {
        return _instance;
    }

    public override string GetUIName()
    {
        return UIName;
    }

    public override bool IsMainUI
    {
        get { return false; }
    }

    void Awake()
    {
        base.Awake();
        _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    void Start()
    {
        EventDelegate.Add(ButtonMap.onClick, OnClickMap);
        EventDelegate.Add(ButtonShop.onClick, () => OpenLocked(EVENT_ID.SHOP, UIShop.UIName));
        EventDelegate.Add(ButtonHero.onClick, OnClickHero);
        EventDelegate.Add(ButtonDailyMission.onClick, () => OpenLocked(EVENT_ID.NONE, UIDailyMission.UIName));
        // The daily bonus and the roulette, once opened, offer the week's heroes (once a session).
        EventDelegate.Add(ButtonDailyBonus.onClick, () =>
        {
            if (OpenLocked(EVENT_ID.DAILY_REWARD, UI7DayReward.UIName))
            {
                UI7DayReward.GetSingleton().StartCoroutine(UI7DayReward.GetSingleton().ShowWeekHero());
            }
        });
        EventDelegate.Add(ButtonAchievement.onClick, () => OpenLocked(EVENT_ID.ACHIEVEMENT, UIAchievement.UIName));
        EventDelegate.Add(ButtonMail.onClick, () => OpenLocked(EVENT_ID.NONE, UIMail.UIName));
        EventDelegate.Add(ButtonSocial.onClick, () => OpenLocked(EVENT_ID.SOCIAL_APP, UIFriend.UIName));
        EventDelegate.Add(ButtonInfinite.onClick, OnClickInfinite);
        EventDelegate.Add(ButtonPower.onClick, () => OpenLocked(EVENT_ID.ADD_POWER, "UIEnergy_potionPOP"));
        EventDelegate.Add(ButtonFreeCoin.onClick, () =>
        {
            if (OpenLocked(EVENT_ID.NONE, UIFreeCoin.UIName))
            {
                UIFreeCoin.GetSingleton().StartCoroutine(UIFreeCoin.GetSingleton().ShowWeekHero());
            }
        });
        EventDelegate.Add(ButtonVIP.onClick, () => OpenLocked(EVENT_ID.NONE, UIAndroidVIPSubscription.UIName));
    }

    void Update()
    {
        if (ObjScrollGuide.activeSelf != CheckScrollGuideFlag)
        {
            ObjScrollGuide.SetActive(CheckScrollGuideFlag);
        }
    }

    void OnClickMap()
    {
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
        UIMap.EnterByClick = true;
        UIUtility.OpenUIMap();
        if (PlayerGuideManager.GetSingleton().IsGuideFlowRunning() && UIGuideGameFlow.IsInitialized())
        {
            StartCoroutine(UIGuideGameFlow.GetSingleton().NextStep());
        }
    }

    /// <summary>
    /// The hero altar, with its own sound and analytics event.
    /// </summary>
    void OnClickHero()
    {
        if (IsOpen(EVENT_ID.HERO_SELECT) && UIPanelManager.Instance.OpenUI(UIHeroAltar.UIName))
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect(GameDefine.AUDIO_EVENT_HERO_ALTER);
            GameAnalyticsManager.GetSingleton().OnHeroAltar(GameDefine.KEY_COMMON_COUNT, "1");
        }
    }

    /// <summary>
    /// The modes screen: its endless entry opens the endless level's entry, entered from here.
    /// </summary>
    void OnClickInfinite()
    {
        if (!IsOpen(EVENT_ID.INFINITE_LEVEL))
        {
            return;
        }
        ProxyManager.playerDataProxy.SetEnterType(ENTER_TYPE.INFINITE);
        OpenLocked(EVENT_ID.NONE, UIPlot.UIName);
    }

    /// <summary>
    /// Opens the entry of a special cottage (endless or event), remembering how it was entered.
    /// </summary>
    public void OpenEventActivityCottage(int cottageId, ENTER_TYPE type)
    {
        ProxyManager.playerDataProxy.SetEnterType(type);
        if (UIPanelManager.Instance.IsUIOpened(UIUnlimitedPop.UIName) || UIPanelManager.Instance.OpenUI(UIUnlimitedPop.UIName))
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
            UIUnlimitedPop.GetSingleton().SetCottageID(cottageId);
        }
    }

    private bool OpenLocked(EVENT_ID id, string panel)
    {
        if (id != EVENT_ID.NONE && !IsOpen(id))
        {
            return false;
        }
        if (!UIPanelManager.Instance.OpenUI(panel))
        {
            return false;
        }
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
        return true;
    }
}
