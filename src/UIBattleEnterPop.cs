/*
 * Pre-battle popup for the current cottage, whose id packs chapter*1000+level. On enable it fills
 * the task rows and the stage label, picks the cost panel, and shows the music layout when the
 * level is 6. For such a level it plays a jingle while pausing background music and map ambience.
 * It keeps three item slots: a clicked slot opens the item chooser when allowed, otherwise a
 * confirm dialog offers a gold unlock, and the chooser's result returns through the
 * `CottageItemConfirm` message. `OnEnter` checks cost, records analytics, closes the popup and
 * switches to the battle state. `Close` resets slot sprites, clears delayed item use and restores
 * audio, while `Update` polls ad availability and restores audio when the jingle ends.
 */
using UnityEngine;
using System.Collections;

using System;

using System.Collections.Generic;
using System.Text;

using UNetPkg;

public class UIBattleEnterPop : UIDialogBase
{
    public const string UIName = "UITarget_plot";
    /// <summary>
    /// When true, `OnEnable` hides the ad button; being static, the value carries over to later
    /// instances of the popup.
    /// </summary>
    public static bool UseInviciable = false;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so `GetSingleton` returns null once the popup is
    /// destroyed.
    /// </summary>
    static UIBattleEnterPop _instance;

    /// <summary>
    /// Enabled or disabled every half second by `RefreshAdItemAliable`.
    /// </summary>
    public AdButtonState AdState;

    public UIButton close;
    public UIButton enter;

    public UILabel gold;
    public UILabel money;
    /// <summary>
    /// `InitBattleInfo` fills `task` and `TaskByMusic` in parallel with the same task id and
    /// completion flag per index, so `TaskByMusic` needs at least as many rows as `task`.
    /// </summary>
    public List<UITaskItem> task;
    public List<UITaskItem> TaskByMusic;
    /// <summary>
    /// `ConfirmItemUse` indexes this list by the clicked slot's UDID, so each slot's UDID must
    /// match its position (0, 1, 2); indices 1 and 2 are also addressed directly elsewhere.
    /// </summary>
    public List<UIItem> items;
    public UIGrid itemGrid;
    public UISprite powerReduce;
    public UIButton choose;
    public GameObject BackDark;

    public UILabel LabelStage;

    public GameObject ObjArrow;
    public GameObject ObjArrowConfirm;
    /// <summary>
    /// UDID of the slot last clicked; `ConfirmItemUse` writes the chooser result into this slot.
    /// </summary>
    public int CurrentChooseItemId = 0;


    public GameObject PanelPower;
    public GameObject PanelFree;
    public GameObject PanelGold;

    public UIButton ButtonAd;
    public UILabel LabelGoldExpend;

    public GameObject PanelNoramlCottage;
    public GameObject PanelMusicCottage;

    /// <summary>
    /// Captured in `InitBattleInfo` so that `ResumeEnvrionmentAudio` resumes the ambience of the
    /// chapter the popup opened with.
    /// </summary>
    public int CurrentCottageId = 0;

    /// <summary>
    /// True while the level jingle plays; `Update` (on jingle end) or `Close` restores audio and
    /// clears it, so the restore runs once.
    /// </summary>
    public bool BeginPlayLevelAudio = false;
    public string MusicClipAudioName = null;

    /// <summary>
    /// Seconds accumulated since the last ad-availability poll in `Update`.
    /// </summary>
    private float timeDetal = 0;
    /// <summary>
    /// Slot last clicked; `ConfirmUnlockSlot` reads its unlock price and UDID.
    /// </summary>
    public UIItem currentItem;

    /// <summary>
    /// Emptied and refilled on every `UpdateStateLabel` call, and set to null in OnDestroy.
    /// </summary>
    public StringBuilder CottageStrBuilder = new StringBuilder();//关卡字符串




    public override string GetUIName()
    {
        return UIName;
    }

    public static UIBattleEnterPop GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    void Awake()
    {
        // The base Awake runs before the singleton is published.
        base.Awake();
        _instance = this;
    }

    private void Start()
    {
        EventDelegate.Add(close.onClick, OnClose);
        EventDelegate.Add(enter.onClick, OnEnter);
        EventDelegate.Add(ButtonAd.onClick, OnClickAd);

        UIEventListener.Get(BackDark).onClick = OnBack;

        // Fill the gold label once before subscribing, so it is correct before the first
        // `GoldOrMoneyChange` message; both observers are removed in OnDestroy.
        UpdateCost();
        MessageDispatcher.AddObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
        MessageDispatcher.AddObserverWithParam(ConfirmItemUse, RSMessageType.CottageItemConfirm);

        // Every slot reports its clicks to `OnClickItem`, which branches on the slot's UDID.
        for (int i = 0; i < items.Count; i++)
        {
            items[i].actionCallBack = OnClickItem;
        }

        // Start runs after the first OnEnable, but the arrow coroutine started there waits 0.8 s,
        // so hiding the arrow here does not cancel it.
        ObjArrow.SetActive(false);
        ObjArrowConfirm.SetActive(false);

        // Gold prices for the two lockable slots; slot 0 gets no price here.
        items[1].SetSlotPrice(2500);
        items[2].SetSlotPrice(8000);
        PlayerData pd = PlayerDataPrefs.GetSingleton().GetPlayerData();

        // Player-data slot indices are one less than list indices: unlocked slot 0 enables
        // `items[1]`, and slot 1 enables `items[2]`.
        if (pd.IsUnlockItemSlot(0))
        {
            items[1].Unlock();
        }

        if (pd.IsUnlockItemSlot(1))
        {
            items[2].Unlock();
        }
    }

    public IEnumerator ShowItemArrowByDelay(float duration)
    {
        // `WaitForSeconds` uses scaled time, and the coroutine stops if this object is deactivated
        // before it fires.
        yield return new WaitForSeconds(duration);
        ObjArrow.SetActive(true);
    }

    public void ShowItemArrow(float duration)
    {
        StartCoroutine(ShowItemArrowByDelay(duration));
    }

    /// <summary>
    /// 更新关卡显示信息
    /// </summary>
    public void UpdateStateLabel()
    {
        // Removing the whole length empties the builder so it can be reused.
        CottageStrBuilder.Remove(0, CottageStrBuilder.Length);

        int cottageId = ProxyManager.cottageGameDataProxy.CottageID;
        // Cottage id 2003 gives chapter 2 and level 3, so the label reads "2-3"; id 2006 has level
        // 6 and reads "2-?".
        int chapter = cottageId / 1000;
        int level = cottageId % 1000;

        CottageStrBuilder.Append(chapter).Append("-");        

        CottageStrBuilder.Append( level==6 ? "?" :level.ToString());

        LabelStage.text=CottageStrBuilder.ToString();
    }

    /// <summary>
    /// 根据格子的顺序获取道具模板ID
    /// </summary>
    public int GetItemTemplateId(int chooseItemId)
    {
        // The index is not range-checked, and the result is -1 after a slot's choice was cleared
        // in `ConfirmItemUse`.
        return items[chooseItemId].mID;
    }

    void OnClose()
    {
        Close();
    }

    void OnBack(GameObject obj)
    {
        Close();
    }

    void Close()
    {
        // If the `PLOT_CLOSE` event lock is not open, the popup stays open and nothing below runs.
        if (!IsOpen(EVENT_ID.PLOT_CLOSE))
            return;

        PlayerData pd = PlayerDataPrefs.GetSingleton().GetPlayerData();

        // Restore the empty-slot sprites on slot 0 and on unlocked slots only; locked slots are
        // left as they are.
        items[0].btn.normalSprite = "btn_target_plot02";
        items[0].btn.pressedSprite = "btn_target_plot_d";
        if (pd.IsUnlockItemSlot(0))
        {
            items[1].btn.normalSprite = "btn_target_plot02";
            items[1].btn.pressedSprite = "btn_target_plot_d";
        }
        if (pd.IsUnlockItemSlot(1))
        {
            items[2].btn.normalSprite = "btn_target_plot02";
            items[2].btn.pressedSprite = "btn_target_plot_d";
        }

        // Posts a null choice on `CottageItemChoose` before clearing any delayed item use in the
        // bag proxy.
        MessageDispatcher.PostMessageWithParam(RSMessageType.CottageItemChoose, null);

        ProxyManager.bagDataProxy.ClearDelayUse();

        // If the jingle is still playing, resume background music and ambience, then stop the
        // jingle, so closing early does not leave audio paused.
        if (BeginPlayLevelAudio)
        {
            FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();
            ResumeEnvrionmentAudio();
            FMODAudioPlayer.SharedInstance().StopAudioEffect(MusicClipAudioName);
            BeginPlayLevelAudio = false;
        }

        UIPanelManager.Instance.CloseUI(UIName);
    }

    /// <summary>
    /// 恢复所有环境音效
    /// </summary>
    public void ResumeEnvrionmentAudio()
    {
        // Uses the id captured at open time; the ambience arrays are indexed by chapter-1, so the
        // chapter must be at least 1 (chapter 1 uses index 0).
        int cottageId = CurrentCottageId;
        int chapter = cottageId / 1000;

        FMODAudioPlayer.SharedInstance().ResumeAudioEffect(GameDefine.AUDIO_EVENT_MAP_BG_EFFECT_LOOP[chapter-1]);
        FMODAudioPlayer.SharedInstance().ResumeAudioEffect(GameDefine.AUDIO_EVENT_MAP_BG_EFFECT_ONE[chapter - 1]);
    }

    public void OnClickAd()
    {
        // Ad viewing is refused with a message while a guide arrow is visible, the same state in
        // which `RefreshAdItemAliable` disables the ad button.
        if (ObjArrow.activeInHierarchy || ObjArrowConfirm.activeInHierarchy)
        {
            Utility.ShowPopMessage( TEXT_DEFINES.ID.describe_02);
            return;
        }

        PlayerData pd = PlayerDataPrefs.GetSingleton().GetPlayerData();
        if (pd.ShowAdWithIncentivized(WAY_OF_WATCH.invincible, true))
        { }
    }

    public void OnEnter()
    {
        // Entry is ignored while the `PLOT_START` event lock is not open.
        if (!IsOpen(EVENT_ID.PLOT_START))
            return;

        // The first entry after the guide completes clears the flag, opens all event locks and
        // reports guide completion once.
        if (PlayerDataPrefs.GetSingleton().GetPlayerData().GuidePlayComplete)
        {
            PlayerDataPrefs.GetSingleton().GetPlayerData().GuidePlayComplete = false;
            EventLockerManager.GetSingleton().OpenAll();

            AnalyticsManager.GetSingleton().OnEventCompleteGuide();
        }

        CottageData cottageData = ProxyManager.cottageGameDataProxy.GetCottageData(BattleManager.DifficultyMode);
        // `PlayOnce` runs before the cost checks below, so it is called even when entry is then
        // refused.
        cottageData.PlayOnce();

        UNetPkg.CottageTemplate template = ProxyManager.cottageDataProxy.GetTemplateById(cottageData.cottageID);
        int expendType = ProxyManager.cottageGameDataProxy.GetExpendType(template);
        int powerExpend = ProxyManager.cottageGameDataProxy.RealExpend(template);



        int goldExpend = powerExpend;
        powerExpend = 0;
        goldExpend = 0;

        bool isMusicCottage = (cottageData.cottageID % 1000 == 6);

        BattleManager.GetSingleton().PowerNeed = powerExpend;
        // A power cottage with too little power shows an alert whose callback opens the potion
        // popup, and aborts. A gold cottage waives the cost for VIP players and aborts if
        // `ProcessCost` fails.
        switch ((EXPEND_TYPE)expendType)
        {
            case EXPEND_TYPE.POWER:
                if (!ProxyManager.playerDataProxy.HasEnoughPower(powerExpend))
                {
                    UIUtility.ShowTextAlert(TEXT_DEFINES.ID.IDC_no_enough_power, CallBackNoEnoughPower);
                    FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_no_energy");
                    return;
                }
                break;
            case EXPEND_TYPE.GOLD:
                {
                    powerExpend = 0;
                   if (  ProxyManager.playerDataProxy.IsActivateVIP())
                   {
                       goldExpend = 0;
                   }

                    if (!ProxyManager.playerDataProxy.ProcessCost(PriceType.Gold, goldExpend, true))
                    {
                        return;
                    }
                }
                break;
        }


        #region
        if (powerExpend != 0)
        {
            int guidePowerCount = int.Parse(PlayerPrefs.GetString("guidePower", "0"));
            if (guidePowerCount == 0)
            {
                FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
                UIPanelManager.Instance.OpenUI("UIGuidePower");
                guidePowerCount = 1;
                PlayerPrefs.SetString("guidePower", guidePowerCount.ToString());
                return;
            }           
        }
        #endregion

        

        //点击战斗开始时记录当前关卡 -- 关卡进入   关卡开始 -- 关卡进入次数+1
        GameAnalyticsManager.GetSingleton().HDCOnPlayerStageStart("1", ProxyManager.cottageGameDataProxy.CottageID.ToString(), "1");
        GameAnalyticsManager.GetSingleton().OnMissionBegin(ProxyManager.cottageGameDataProxy.CottageID.ToString());
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Press_to_start");
        AnalyticsManager.GetSingleton().StartLevel(ProxyManager.cottageGameDataProxy.CottageID.ToString());
        // Tells the map which cottage is being entered before the popup closes.
        UIMap.CurrentCottageId = ProxyManager.cottageGameDataProxy.CottageID;
        // Closes through `UIPanelManager` directly instead of `Close()`, so the slot sprite reset,
        // `ClearDelayUse` and the jingle stop in `Close` are not run on entry.
        UIPanelManager.Instance.CloseUI(UIName);

        ProxyManager.playerDataProxy.PowerChange(powerExpend, false);
        FMODAudioPlayer.SharedInstance().StopAudioEffect(string.Empty);

        //玩教学关卡不算进入关卡，因为座位1是引路仙鹤关卡,自定义关卡统计排除
        if (ProxyManager.cottageGameDataProxy.CottageID!=GameDefine.GUIDE_COTTAGE_ID)
       {
            // Analytics use "Difficult" for hard mode and "Easy" otherwise; the guide cottage is
            // left out of these two calls.
            string diff = BattleManager.DifficultyMode == DIFFICULTY_MODE.HARD ? "Difficult" : "Easy";
            GameAnalyticsManager.GetSingleton().OnPlayGameTimes(new string[] { "ID", ProxyManager.cottageGameDataProxy.CottageID.ToString(), "Difficult", diff });
            GameAnalyticsManager.GetSingleton().OnCottage(ProxyManager.cottageGameDataProxy.CottageID, "Difficult", diff);
        }

        ProxyManager.playerDataProxy.PlayedCottage(ProxyManager.cottageGameDataProxy.CottageID, BattleManager.DifficultyMode);
        Debug.LogError("DBG::"+ProxyManager.cottageGameDataProxy.CottageID  );
        // Prefetches an incentivized ad, and the state switch to battle comes last, after all
        // bookkeeping.
        AdNetworksManager.GetSingleton().Fetch(AD_TYPE.Incentivized);
        StateManager.GetSingleton().SetNextState(GAMESTATE.GAME_STATE_BATTLE);
    }

    /// <summary>
    /// Callback of the not-enough-power alert; its data argument is ignored.
    /// </summary>
    public void CallBackNoEnoughPower(object data)
    {
        UIPanelManager.Instance.OpenUI("UIEnergy_potionPOP");
    }

    void UpdateCost()
    {
        // Only gold is shown; the money label is hidden on every refresh.
        gold.text = ProxyManager.playerDataProxy.mPlayer.gold + "";
        money.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // Mirrors the two subscriptions made in Start.
        MessageDispatcher.RemoveObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
        MessageDispatcher.RemoveObserverWithParam(ConfirmItemUse, RSMessageType.CottageItemConfirm);
        _instance = null;
        CottageStrBuilder = null;
    }

    void OnEnable()
    {
       PlayerData pd= PlayerDataPrefs.GetSingleton().GetPlayerData();

       pd.UnlockItemSlot(1);

        // Reloads tasks, label, cost and music layout each time the popup is enabled.
        InitBattleInfo();

        AdState.gameObject.SetActive( UseInviciable==false);

        // After the guide completes, point at the item slot 0.8 s after opening.
        if (PlayerDataPrefs.GetSingleton().GetPlayerData().GuidePlayComplete)
        {
            ShowItemArrow(0.8f);
        }

        if (UIMap.GetSingleton().mCurrentStage != null)
        {
            UIMap.GetSingleton().mCurrentStage.ResetScrollData();
        }
        
    }

    /// <summary>
    /// 初始化战斗信息
    /// </summary>
    private void InitBattleInfo()
    {
        CottageData cottageData = ProxyManager.cottageGameDataProxy.GetCottageData(BattleManager.DifficultyMode);
        UNetPkg.CottageTemplate template = ProxyManager.cottageDataProxy.GetTemplateById(cottageData.cottageID);
        // A music cottage is level 6 (for example id 3006) and not excluded by
        // `Utility.ExceptCottageId`; `OnEnter` checks only the level.
        bool isMusicCottage = (cottageData.cottageID % 1000 == 6) && (!Utility.ExceptCottageId(cottageData.cottageID));
        CurrentCottageId = cottageData.cottageID;
        // `RealTask` yields a comma-separated list with at least one id per task row. A positive
        // `cottageData.task[i]` marks row i as completed.
        string[] parsedTask = ProxyManager.cottageGameDataProxy.RealTask(template).Split(new char[]{','});

        for (int i = 0; i < task.Count; ++i)
        {
            task[i].IniteTaskItem(int.Parse(parsedTask[i]), (cottageData.task[i] > 0), isMusicCottage);
            TaskByMusic[i].IniteTaskItem(int.Parse(parsedTask[i]), (cottageData.task[i] > 0), isMusicCottage);
        }

        UpdateStateLabel();

        // Slots are reset only when the bag holds no delayed item use, so a previous selection
        // survives reopening.
        if (ProxyManager.bagDataProxy.IsDelayUseClear())
        {
            ResetAll();
        }

        // Costs 1 to 3 pick a numeral sprite; any other value leaves the previous sprite in place.
        int power = ProxyManager.cottageGameDataProxy.RealExpend(template);
        switch (power)
        {
            case 1:
                powerReduce.spriteName = "number_plot_01";
                break;
            case 2:
                powerReduce.spriteName = "number_plot_02";
                break;
            case 3:
                powerReduce.spriteName = "number_plot_03";
                break;

        }

        bool isFirst3CottageHard = false;
        if (BattleManager.DifficultyMode == DIFFICULTY_MODE.HARD && cottageData.cottageID <= 1004)
        {
            isFirst3CottageHard = true;
        }

        int expendType = ProxyManager.cottageGameDataProxy.GetExpendType(template);
        isFirst3CottageHard = true;
        expendType = 0;
        switch ((EXPEND_TYPE)expendType)
        {
            case EXPEND_TYPE.GOLD:
                PanelPower.SetActive(false);
                PanelFree.SetActive(false);
                PanelGold.SetActive(true);
                int goldExpend = ProxyManager.cottageGameDataProxy.RealExpend(template);
                LabelGoldExpend.text = "- " + goldExpend;
               if ( ProxyManager.playerDataProxy.IsActivateVIP())
               {
                   LabelGoldExpend.text = Utility.GetString( TEXT_DEFINES.ID.GUI_text_287);
               }
                break;
            case EXPEND_TYPE.POWER:
                PanelPower.SetActive(true);
                PanelFree.SetActive(false);
                PanelGold.SetActive(false);
                if (isFirst3CottageHard)
                {
                    expendType = 0;
                    PanelPower.SetActive(false);
                    PanelFree.SetActive(true);
                    PanelGold.SetActive(false);
                }
                break;
        }

        // Default to the normal layout and swap to the music layout only for a music cottage.
        PanelMusicCottage.SetActive(false);
        PanelNoramlCottage.SetActive(true);
        if (isMusicCottage)
        {
            PanelMusicCottage.SetActive(true);
            PanelNoramlCottage.SetActive(false);
            BeginPlayLevelAudio = true;

            int chapter = cottageData.cottageID / 1000;
            // Chapter 2, for example, plays "Music_Jingle_2_6".
            MusicClipAudioName = string.Format("event:/Music/Music_Jingle/Music_Jingle_{0}_{1}", chapter, 6);
            FMODAudioPlayer.SharedInstance().PlaySoundEffect(MusicClipAudioName, true, true, false);
            Debug.Log("MusicClipAudioName:" + MusicClipAudioName);
            // Pauses background music and the chapter's two ambience events;
            // `ResumeEnvrionmentAudio` resumes the same two.
            FMODAudioPlayer.SharedInstance().PauseBackgroundMusic();
            FMODAudioPlayer.SharedInstance().PauseAudioEffect(GameDefine.AUDIO_EVENT_MAP_BG_EFFECT_LOOP[chapter - 1]);
            FMODAudioPlayer.SharedInstance().PauseAudioEffect(GameDefine.AUDIO_EVENT_MAP_BG_EFFECT_ONE[chapter - 1]);
        }
    }

    public void RefreshAdItemAliable()
    {
        // Keeps the ad button disabled while a guide arrow shows, matching the refusal in
        // `OnClickAd`.
        if (ObjArrow.activeInHierarchy || ObjArrowConfirm.activeInHierarchy)
        {
            AdState.SetDisable();
            return;
        }

        PlayerData pd = PlayerDataPrefs.GetSingleton().GetPlayerData();

        if (pd.IsAdAvaliable(WAY_OF_WATCH.invincible, false))
        {
            AdState.SetEnable();
        }
        else
        {
            AdState.SetDisable();
        }
    }

    void Update()
    {
        // Polls about every 0.5 s; the counter resets to 0, so any time past 0.5 s is dropped
        // rather than carried over.
        timeDetal += Time.deltaTime;
        if (timeDetal > 0.5f)
        {            
            timeDetal = 0;
            RefreshAdItemAliable();
        }

        // Once the jingle ends, background music and ambience come back and the flag is cleared so
        // `Close` does not resume them again.
        if (BeginPlayLevelAudio && FMODAudioPlayer.SharedInstance().AudioFinish(MusicClipAudioName))
        {
            BeginPlayLevelAudio = false;
            FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();
            ResumeEnvrionmentAudio();
        }
    }

    public IEnumerator PlayMusicLevelAudioByDelay(float duration, int cottageId)
    {
        yield return new WaitForSeconds(duration);
        int chapter = cottageId / 1000;
        // Builds the same jingle name as `InitBattleInfo`, but sets neither `MusicClipAudioName`
        // nor `BeginPlayLevelAudio`, so `Update` does not resume audio after this clip.
        string audio = string.Format("event:/Music/Music_Jingle/Music_Jingle_{0}_{1}", chapter, 6);
        FMODAudioPlayer.SharedInstance().PlaySoundEffect(audio, true, true, false);
    }

    void UseItem(UIItem item)
    {
        ProxyManager.bagDataProxy.UseItem(item.mID);
        item.btn.GetComponent<UISprite>().red = 0;
        item.btn.isEnabled = false;
        item.btn.btnTextSpr.spriteName = "font_used_s";
    }

    void OnClickItem(UIItem item)
    {
        bool openPop = false;
        // Remembered for `ConfirmUnlockSlot` and, through the UDID, for `ConfirmItemUse`.
        currentItem = item;

        PlayerData pd = PlayerDataPrefs.GetSingleton().GetPlayerData();
        CurrentChooseItemId = item.UDID;
        switch (item.UDID)
        {
            // Slot 0 only needs the `PLOT_SLOT_1` event lock and also hides the guide arrow.
            case 0:
                if (!IsOpen(EVENT_ID.PLOT_SLOT_1))
                    return;
                openPop = true;

                if (ObjArrow.activeInHierarchy)
                {
                    ObjArrow.SetActive(false);
                }

                break;
            case 1:

                if (!IsOpen(EVENT_ID.PLOT_SLOT_2))
                    return;

                // Slot 1 needs the `PLOT_SLOT_2` event lock and player slot 0 unlocked; slot 2 has
                // no event check and needs player slot 1.
                openPop = pd.IsUnlockItemSlot(0);
                break;
            case 2:
                openPop = pd.IsUnlockItemSlot(1);

                break;
        }


        // An unrecognized UDID leaves `openPop` false and falls through to the unlock dialog.
        if (openPop)
        {
            UIPanelManager.Instance.OpenUI("UIItemChoose");
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
        }
        else
        {
            // The dialog is filled only if `OpenUI` reports that it opened.
            if (UIPanelManager.Instance.OpenUI("UISecondConfirm"))
            {
                FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click");
                UISecondConfirm.GetSingleton().Show(TEXT_DEFINES.ID.describe_23, ConfirmUnlockSlot);
            }
        }

    }

    public void ConfirmUnlockSlot()
    {
        PlayerData pd = PlayerDataPrefs.GetSingleton().GetPlayerData();
        // Charges the slot's unlock price in gold. Only on success does it unlock player slot
        // UDID-1 (UDID 1 unlocks slot 0), report "ItemSlot1" or "ItemSlot2", and save.
        if (ProxyManager.playerDataProxy.ProcessCost(PriceType.Gold, currentItem.UnlockPrice, true))
        {
            pd.UnlockItemSlot(currentItem.UDID - 1);
            currentItem.Unlock();
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Deblocking");

            GameAnalyticsManager.GetSingleton().OnUnlockItemSlot(new object[] { currentItem.UDID == 1 ? "ItemSlot1" : "ItemSlot2", 1 });
            Utility.SaveData();
        }
    }

    /// <summary>
    /// Same sprite reset as `Close`, but it also calls `Reset` on slot 0 and on each unlocked slot.
    /// </summary>
    void ResetAll()
    {
        items[0].Reset();
        items[0].btn.normalSprite = "btn_target_plot02";
        items[0].btn.pressedSprite = "btn_target_plot_d";
        PlayerData pd = PlayerDataPrefs.GetSingleton().GetPlayerData();
        if (pd.IsUnlockItemSlot(0))
        {
            items[1].Reset();
            items[1].btn.normalSprite = "btn_target_plot02";
            items[1].btn.pressedSprite = "btn_target_plot_d";
        }
        if (pd.IsUnlockItemSlot(1))
        {
            items[2].Reset();
            items[2].btn.normalSprite = "btn_target_plot02";
            items[2].btn.pressedSprite = "btn_target_plot_d";
        }
    }

    void ConfirmItemUse(object param)
    {
        // The message parameter must be a boxed int, or the cast throws.
        int itemTemplateId = (int)param;

        // A template id puts the highlighted sprite on the slot and loads that item. A -1 restores
        // the empty look and sets `mID` to -1.
        if (itemTemplateId != -1)
        {
            items[CurrentChooseItemId].btn.normalSprite = "btn_target_plot01";
            items[CurrentChooseItemId].btn.pressedSprite = "btn_target_plot01";
            items[CurrentChooseItemId].Init(itemTemplateId);
        }
        else
        {
            items[CurrentChooseItemId].btn.normalSprite = "btn_target_plot02";
            items[CurrentChooseItemId].btn.pressedSprite = "btn_target_plot_d";
            items[CurrentChooseItemId].icon.spriteName = "icon_plot_choose";
            items[CurrentChooseItemId].nameLabel.text = Utility.GetString( TEXT_DEFINES.ID.describe_19);
            items[CurrentChooseItemId].mID = -1;
        }
    }

    void OnChoose()
    {
        UIPanelManager.Instance.OpenUI("UIItemChoose");
    }
}
