/*
 * Daily-bonus popup that shows login reward items, an accumulated reward button and an ad panel.
 * On enable it sets each reward item from the player's saved loginReward states, re-checks ad
 * availability and decides whether the accumulated button can be used. Start wires the buttons and
 * subscribes Refresh to the Update7DaysReward message, and OnDestroy removes that observer. Update
 * re-checks ad availability about every half second.
 */
using UnityEngine;
using System.Collections;

public class UI7DayReward : UIPanelBase
{
    public const string UIName = "UIPopup_dailybonus";
    public UIButton back;
    public UIButton PlayAd;
    public System.Collections.Generic.List<UIReward> loginreward;
    public GameObject BackDark;
    public UIGrid Grid;
    public GameObject AdPanel;
    public GameObject Panel2;
    public UIButton ButtonReward;
    public UIScrollView ScrollView;

    public AdButtonState FreeAdButtonState;
    public UISprite SpriteButtonReward;
    /// <summary>
    /// Awake sets this, so GetSingleton returns null and IsInitialized returns false until the
    /// panel has awoken.
    /// </summary>
    public static UI7DayReward _instance;
    public static UI7DayReward GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    private float timeDelta = 0f;

    public void CheckAccumulatedReward()
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();

        // The accumulated button becomes usable once DailyRewardCount reaches 3, for example at 3
        // or 4. At 0 to 2 it is disabled and its sprite is tinted black.
        if (playerData.DailyRewardCount >= 3)
        {
            ButtonReward.enabled = true;
            SpriteButtonReward.color = Color.white;
        }
        else
        {
            SpriteButtonReward.color = Color.black;
            ButtonReward.enabled = false;
        }
    }

    void Awake()
    {
        _instance = this;
        // The panel opens with the ad panel hidden and the second panel shown.
        AdPanel.SetActive(false);
        Panel2.SetActive(true);
    }

    public override string GetUIName()
    {
        return UI7DayReward.UIName;
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(Refresh, RSMessageType.Update7DaysReward);
    }

    public void UpdateLoginReward()
    {
        for (int i = 0; i < loginreward.Count; i++)
        {
            
        }
        Refresh();

        UpdateAdAvaliable();
    }

    void Start()
    {
        EventDelegate.Add(back.onClick, onClose);
        EventDelegate.Add(PlayAd.onClick, OnPlayAd);
        UIEventListener.Get(BackDark).onClick = onBack;
        EventDelegate.Add(ButtonReward.onClick, OnReward);

        MessageDispatcher.AddObserver(Refresh, RSMessageType.Update7DaysReward);

        UpdateAdAvaliable();
    }

    void onBack(GameObject obj)
    {
        Close();
    }

    void onClose()
    {
        Close();
    }

    void Close()
    {
        UITown.GetSingleton().CheckScrollGuideFlag = false;
        UIPanelManager.Instance.CloseUI(UI7DayReward.UIName);
    }

    void OnEnable()
    {
        // UpdateLoginReward calls Refresh again before checking ads, so the reward items are
        // refreshed twice on each enable.
        Refresh();

        UpdateLoginReward();

        CheckAccumulatedReward();
    }

    /// <summary>
    /// Coroutine that waits half a second and acts only while DriverManager.ShowWeekHero is 0. It
    /// plays a sound and asks the bag proxy to show week heroes with argument 0. The flag becomes 1
    /// only when that call returns true, so a false result lets a later call try again.
    /// </summary>
    public IEnumerator ShowWeekHero()
    {
        yield return new WaitForSeconds(0.5f);
        if(DriverManager.ShowWeekHero == 0)
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Buy_Hero", false, false, false, 120f);
            if (ProxyManager.bagDataProxy.ShowWeekHero(0))
            {
                DriverManager.ShowWeekHero = 1;
            }
        }
    }

    void Update()
    {
        // Calls UpdateAdAvaliable at most once per 0.5 s of scaled time. The counter is reset to
        // zero rather than reduced by 0.5, so any leftover time is dropped.
        timeDelta += Time.deltaTime;
        if (timeDelta >= 0.5f)
        {
            timeDelta = 0;
            UpdateAdAvaliable();
        }
    }

    public void UpdateAdAvaliable()
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();

        if (IsGetAllReward())
        {
            FreeAdButtonState.SetDisable();
            return;
        }
    }

    void Refresh()
    {
        // Lets the player proxy update the login reward states before they are read below.
        ProxyManager.playerDataProxy.CheckStartLoginReward();
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        for (int i = 0; i < loginreward.Count; i++)
        {
            // A state of 1 shows as 1 when WatchedDailyRewardAd is 1 and as 0 otherwise. A state
            // of 2 shows as 2, and any other state leaves the item as it was.
            int state = PlayerDataPrefs.GetSingleton().GetPlayerData().loginReward[i];
            if (state == 1)
            {
                loginreward[i].SetState(playerData.WatchedDailyRewardAd == 1 ? 1 : 0);
            }
            else if (state == 2)
            {
                loginreward[i].SetState(2);
            }
        }
    }

    /// <summary>
    /// Returns false as soon as one of the first three loginReward entries equals 1, and true
    /// otherwise. Only indices 0 to 2 are checked, whatever the array's length.
    /// </summary>
    public bool IsGetAllReward()
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        bool isHasReward = true;
        for (int i = 0; i < 3; i++)
        {
            if (playerData.loginReward[i] == 1)
            {
                isHasReward = false;
                break;
            }
        }

        return isHasReward;
    }

    public void OnReward()
    {
        ProxyManager.playerDataProxy.GoldChange(-10000, string.Empty);
        UIUtility.ShowItemConfirm(TEXT_DEFINES.ID.describe_03, "COIN", 10000);

        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/GoldDrop", false, false, false, 120f);

        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        // The count and time are zeroed and saved before CheckAccumulatedReward runs, so that
        // check sees a count of 0 and disables the button.
        playerData.DailyRewardCount = 0;
        playerData.DailyRewardTime = 0;
        Utility.SaveData();

        CheckAccumulatedReward();
    }

    public void OnPlayAd()
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();

        // When IsGetAllReward is true, a pop message is shown and nothing else happens.
        if (IsGetAllReward())
        {
            Utility.ShowPopMessage(TEXT_DEFINES.ID.UI_text_216);
            return;
        }
    }
}
