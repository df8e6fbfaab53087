/*
 * Daily mission popup. It fills DailyMissionItem slots from the player's tasks by index, shows a
 * fixed reward for completing every task that can be claimed once per PlayerPrefs flag, and drives
 * an ad button that re-rolls unfinished missions. Start and OnEnable run the same chain: tip text,
 * mission items, ad availability, then total reward. Update rechecks ad availability about once a
 * second. RefreshMission re-rolls each unfinished task through the task proxy, rebuilds the slots
 * and pops a confirmation, and reports whether anything changed so the gold-cost refresh path can
 * decide whether to touch gold.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDailyMission : UIPanelBase
{
    public const string UIName = "UIPopup_daily_mission";
    public UIButton back;
    public GameObject BackDark;
    public UIGrid Grid;
    public UIButton ButtonAd;
    public UIButton ButtonReward;
    public UISprite SpriteReward;
    public UILabel LabelTip;
    public UISprite SpriteButtonAd;
    public UISprite SpriteButtonAdText;
    private static UIDailyMission _instance;


    public GameObject ObjButtonAd;
    public UIButton ButtonRefreshHuawei;
    public UIButton ButtonRewardHuawei;
    public UISprite SpriteRewardHuawei;
    /// <summary>
    /// Switches the ad button between its enabled and disabled look through SetEnable and
    /// SetDisable.
    /// </summary>
    public AdButtonState AdState;

    public UILabel LabelRewardText;
    public UISprite SpriteRewardIcon;
    /// <summary>
    /// Slot i shows tasks[i], so the player's tasks list needs at least as many entries as this
    /// list.
    /// </summary>
    public List<DailyMissionItem> DailyMissionLists = new List<DailyMissionItem>();
    public int TotalRewardCount;
    /// <summary>
    /// Accumulates frame time so that ad availability is rechecked about once a second rather than
    /// every frame.
    /// </summary>
    private float timeDelta = 0;
    public static UIDailyMission GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return (_instance != null);
    }

    void Awake()
    {
        _instance = this;
        ButtonRefreshHuawei.gameObject.SetActive(false);
        ButtonRewardHuawei.gameObject.SetActive(false);
        ObjButtonAd.SetActive(true);

    }

    public override string GetUIName()
    {
        return UIName;
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(Refresh, RSMessageType.Update7DaysReward);
    }
    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(back.onClick, onClose);
        EventDelegate.Add(ButtonAd.onClick, OnClickAd);
        EventDelegate.Add(ButtonReward.onClick, OnClickReward);


        EventDelegate.Add(ButtonRewardHuawei.onClick, OnClickRewardHuawei);
        EventDelegate.Add(ButtonRefreshHuawei.onClick, OnclickRefreshHuawei);
        UpdateTipText();
        CreateDailyMission();
        UpdateAdAvaliable();
        UpdateTotalReward();
        UpdateButtonAdState();
    }


    public void UpdateTotalReward()
    {
        // The reward is fixed at 1000. The PlayerPrefs key "missionRewardAll" set to 0 means
        // unclaimed, and the button can be used only when every task is finished; in that case the
        // ad button is also disabled because nothing is left to re-roll. Once OnClickReward writes
        // 1, the button stays off, and this class never writes the key back to 0.
        TotalRewardCount = 1000;
        LabelRewardText.text = TotalRewardCount.ToString();
        int state = UnityEngine.PlayerPrefs.GetInt("missionRewardAll", 0);
        if (0 == state)
        {
            if (IsAllDailyMissonCompleted())
            {
                ButtonReward.enabled = true;
                SpriteReward.red = 255;
                AdState.SetDisable();

            }
            else
            {
                ButtonReward.enabled = false;
                SpriteReward.red = 0;
            }
        }
        else
        {
            ButtonReward.enabled = false;
            SpriteReward.red = 0;
        }
    }

    public void CreateDailyMission()
    {
        for (int i = 0; i < DailyMissionLists.Count; i++)
        {
            DailyMissionItem item = DailyMissionLists[i];
            // Player data is fetched again on each pass, and index i pairs each slot with the task
            // at the same position.
            TaskData data = PlayerDataPrefs.GetSingleton().GetPlayerData().tasks[i];
            item.Init(data);
        }
    }

    public void UpdateDailyMission()
    {
        for (int i = 0; i < DailyMissionLists.Count; i++)
        {
            DailyMissionItem item = DailyMissionLists[i];
            TaskData data = PlayerDataPrefs.GetSingleton().GetPlayerData().tasks[i];
            // Updates the existing slots in place through UpdateTask instead of re-initialising
            // them, then rechecks the reward button.
            item.UpdateTask(data);
        }
        UpdateTotalReward();
    }

    void UpdateTipText()
    {
        // VIP players see a different tip string.
        if (ProxyManager.playerDataProxy.IsActivateVIP())
        {
            LabelTip.text = Utility.GetString(TEXT_DEFINES.ID.describe_47);
        }
        else
        {
            LabelTip.text = Utility.GetString(TEXT_DEFINES.ID.describe_46);
        }

    }

    void onClose()
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }

    void Update()
    {
        timeDelta += Time.deltaTime;
        if (timeDelta >= 1.0f)
        {
            // Resetting to 0 instead of subtracting 1 drops any time past the second, so the
            // checks drift slightly later.
            timeDelta = 0;
            UpdateAdAvaliable();
        }
    }

    private void UpdateAdAvaliable()
    {
        // Diamond VIP enables the button without checking ads. For everyone else, the button is
        // enabled only when a mission-refresh ad is available and at least one task is unfinished:
        // an available ad with all tasks finished still disables it.
        if (ProxyManager.playerDataProxy.IsDiamondVIP())
        {
            EnableButtonAd();
            return;
        }
       

        var playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        if (!playerData.IsAdAvaliable(WAY_OF_WATCH.RefreshMission, false))
        {
            DisableButtonAd();
            return;
        }

        if (playerData.IsAdAvaliable(WAY_OF_WATCH.RefreshMission, false) && !IsAllDailyMissonCompleted())
        {
            EnableButtonAd();
        }
        else
        {
            DisableButtonAd();
        }
    }

    public void EnableButtonAd()
    {
        AdState.SetEnable();

    }

    public void DisableButtonAd()
    {
        AdState.SetDisable();

    }

    /// <summary>
    /// Example: 10 entries in DailyTaskDataList with 7 completed leaves 3, which is at most 3, so a
    /// message pops and false is returned without touching any task. With 6 completed, 4 remain and
    /// every unfinished index is re-rolled. Returns true only when at least one task was re-rolled.
    /// </summary>
    public bool RefreshMission()
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        int completedCount = playerData.GetCompletedDailyTaskCount();
        if ((playerData.DailyTaskDataList.Count - completedCount) <= 3)
        {
            Debug.Log("今天没有更多任务可以刷新，请明天再来");
            Utility.ShowPopMessage(TEXT_DEFINES.ID.GUI_text_289);
            return false;
        }
        bool allFinished = true;
        for (int i = 0; i < PlayerDataPrefs.GetSingleton().GetPlayerData().tasks.Count; i++)
        {

            TaskData data = PlayerDataPrefs.GetSingleton().GetPlayerData().tasks[i];
            if (!data.IsFinished())
            {
                // Tasks are re-rolled by their index in the tasks list; finished tasks keep their
                // slot unchanged.
                ProxyManager.taskGameDataProxy.RefreshDailyMissonById(i, true, false);
                allFinished = false;
            }
        }
        // allFinished stays true when every task was already finished, so nothing was refreshed.
        if (allFinished == true)
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
            UIUtility.PopupConfirm(Utility.GetString(TEXT_DEFINES.ID.describe_49), null, false, 1, null);
        }
        else
        {
            CreateDailyMission();
            UpdateTotalReward();

            string target = string.Empty;
            // Logs the target values of the first three tasks, so this branch needs at least three
            // tasks.
            for (int i = 0; i < 3; i++)
            {
                TaskData data = PlayerDataPrefs.GetSingleton().GetPlayerData().tasks[i];
                target += data.taskTargetVal + ",";
            }
            Debug.Log("target:" + target);
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_ Open_ItermStore");
            UIUtility.PopupConfirm(Utility.GetString(TEXT_DEFINES.ID.describe_51), null, false, 1, null);
        }
       
        return !allFinished;
    }
    private void OnClickAd()
    {
        // Diamond VIP re-rolls straight away with no ad. Other players start an incentivised ad;
        // nothing here re-rolls afterwards, and the call's result is not used.
        if (ProxyManager.playerDataProxy.IsDiamondVIP())
        {
            RefreshMission();
            return;
        }
        var playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        if (playerData.ShowAdWithIncentivized(WAY_OF_WATCH.RefreshMission,true))
        {
        }
    }


    /// <summary>
    /// Changes gold by -15000, shows a 15000-coin confirmation, resets DailyMissionCount to 0 and
    /// saves. CheckAccumulatedReward then sees 0, which is below 10, so this button turns off
    /// again.
    /// </summary>
    private void OnClickRewardHuawei()
    {
        ProxyManager.playerDataProxy.GoldChange(-15000, string.Empty);
        UIUtility.ShowItemConfirm(TEXT_DEFINES.ID.describe_03, "COIN", 15000);
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/GoldDrop");
        PlayerData data = PlayerDataPrefs.GetSingleton().GetPlayerData();
        data.DailyMissionCount = 0;
        Utility.SaveData();
        CheckAccumulatedReward();
    }

    /// <summary>
    /// The threshold is 10: a count of 9 gives a disabled, black button and a count of 10 an
    /// enabled, white one.
    /// </summary>
    public void CheckAccumulatedReward()
    {
        PlayerData data = PlayerDataPrefs.GetSingleton().GetPlayerData();
        if (data.DailyMissionCount >= 10)
        {
            ButtonRewardHuawei.enabled = true;
            SpriteRewardHuawei.color = Color.white;
        }
        else
        {
            ButtonRewardHuawei.enabled = false;
            SpriteRewardHuawei.color = Color.black;
        }
    }

    private void OnclickRefreshHuawei()
    {
        // The 800 gold check must pass before anything happens. Gold changes only when
        // RefreshMission returns true, but data is saved whenever the check passed.
        int cost = 800;
        if (ProxyManager.playerDataProxy.HasEnoughGold(cost, false))
        {
            if (RefreshMission())
                ProxyManager.playerDataProxy.GoldChange(cost, string.Empty);
            Utility.SaveData();
        }
        else
        {
            return;
        }

    }

    private void OnClickReward()
    {
        // The flag is written before gold is granted, so any later UpdateTotalReward keeps the
        // button disabled. The amount is the 1000 set by UpdateTotalReward.
        UnityEngine.PlayerPrefs.SetInt("missionRewardAll", 1);
        ProxyManager.playerDataProxy.AddGoldMission(TotalRewardCount);
        ButtonReward.enabled = false;
        SpriteReward.red = 0;
    }

    void OnEnable()
    {
        // OnEnable runs before Start on the first show, so on first open the refresh chain runs
        // twice; on later shows only this path runs.
        RefreshDailyMission();
        CheckAccumulatedReward();
    }

    public void RefreshDailyMission()
    {
        UpdateTipText();
        CreateDailyMission();
        UpdateAdAvaliable();
        UpdateTotalReward();
    }

    private void Refresh()
    {

    }

    /// <summary>
    /// Returns true for an empty task list as well, since the loop never sets the flag to false.
    /// </summary>
    private bool IsAllDailyMissonCompleted()
    {
        bool bFinished = true;
        for (int i = 0; i < PlayerDataPrefs.GetSingleton().GetPlayerData().tasks.Count; i++)
        {
            TaskData data = PlayerDataPrefs.GetSingleton().GetPlayerData().tasks[i];
            if (!data.IsFinished())
            {
                bFinished = false;
                break;
            }
        }
        return bFinished;
    }

    private void UpdateButtonAdState()
    {
        // Only ever disables the button; enabling is left to UpdateAdAvaliable.
        if (IsAllDailyMissonCompleted())
        {
            AdState.SetDisable();
        }
    }
}
