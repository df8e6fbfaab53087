/*
 * Drives the end-of-battle result panel, which is shared by the success, failure and endless
 * variants; GetSettlementName maps SettlementType to the panel name used when closing it. OnEnable
 * fills the labels from the hero's BattleData, sets up task items and loot slots, and starts
 * coroutines that reveal icons with short delays. Update refreshes the roulette ad state about
 * once a second, and for certain levels on a first win it opens UIAchievementReward once for each
 * parsed reward entry. The back and restart buttons may first divert into rate-us or bind-Facebook
 * prompts. Screenshot capture hides interactive elements, gives UICapture a callback that restores
 * them, captures through DriverManager and then opens UICapture.
 */
using DG.Tweening;
using UNetPkg;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class UISettlement : UIPanelBase
{
    public const string UIName = "UISettlement";

    public const string FailUIName = "UISettlement_fail";

    public const string InfinitedUIName = "UISettlement_endless_mode";

    /// <summary>
    /// InitReward inlines this same text for levels 1002–1004 and splits it on '&amp;' into
    /// separate reward entries.
    /// </summary>
    public const string REWARD_1002 = "3,301,10&1,100,1000&2,16,2";

    public const string REWARD_1003 = "3,301,10&1,100,1000&2,16,2";

    public const string REWARD_1004 = "3,301,10&1,100,1000&2,16,2";

    public const string REWARD_1005 = "3,301,10&1,100,1000&2,16,2";

    public const string REWARD_1006 = "3,301,10&1,100,1000&2,16,2";

    public SETTLEMENT_TYPE SettlementType;

    public UILabel maxCombo;

    public UILabel perfect;

    public UILabel good;

    public UILabel miss;

    public UILabel record;

    public UILabel lv;

    public UIButton btn_back;

    public UIButton btn_replay;

    public UIGrid lootGrid;

    public UILabel score;

    public GameObject newobj;

    public UILabel chapter;

    public UILabel LabelGold;

    public UIButton ButtonAd;

    public UIButton ButtonCaptureScreenshot;

    public UIButton btn_fbShare;

    public UIButton ButtonOK;

    public List<UITaskItem> task;

    public List<RewardItem> RewardItemList;

    public GameObject MainPanel;

    public UISprite SpriteItemGoodToPerfect;

    public UISprite SpriteItemGold;

    public UISprite SpriteItemScore;

    public UISprite SPriteItemVIP;

    public TweenScale TweenerGoodToPerfect;

    public TweenScale TweenerItemGold;

    public TweenScale TweenerScore;

    public TweenScale TweenerVIP;

    public UIButton ButtonNoAd;

    public UIButton ButtonQQGroup;

    public RouletteController Roulette;

    /// <summary>
    /// Assigned in OnEnable only for battles that are neither endless nor festival. RewardLevel and
    /// the PlayerPrefs reward key both read it.
    /// </summary>
    public int LevelId;

    /// <summary>
    /// Accumulates RealTime.deltaTime and resets once it passes one second, which paces the
    /// UpdateAdAvaliable calls in Update.
    /// </summary>
    private float timeDelta;

    /// <summary>
    /// Static, so the frame count between reward popups is shared by every instance and survives
    /// reopening the panel.
    /// </summary>
    public static int counter;

    public bool ShowFlag;

    public bool InitRewardData;

    /// <summary>
    /// Counts frames only while RewardLevel is true; reward popups wait until it reaches 20.
    /// </summary>
    public int TimeCounter;

    /// <summary>
    /// Stays at -1 until InitReward sets it to 0; Update then steps it 0→1→2→3 as each entry is
    /// shown.
    /// </summary>
    public int RewardIndex = -1;

    public List<string> RewardData = new List<string>();

    public bool CancelRateUs;

    public bool FacebookShare = true;

    private List<int> taskIds = new List<int>();

    private bool IsAdEffectAvaliable;

    /// <summary>
    /// True from HideElementForCapture until ShowElementForGame.
    /// </summary>
    private bool CaptureState;

    /// <summary>
    /// Binds to a native symbol linked into the player binary.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "AddQQGroup")]
    public static extern void AddQQGroup();

    public override string GetUIName()
    {
        return "UISettlement";
    }

    private void Start()
    {
        Debug.Log("########## UIsettlement ##############");
        EventDelegate.Add(btn_back.onClick, OnClickBack);
        EventDelegate.Add(btn_replay.onClick, OnClickRestart);
        EventDelegate.Add(ButtonNoAd.onClick, OnClickNoAd);
        EventDelegate.Add(ButtonQQGroup.onClick, OnClickQQGroup);
        // Not every settlement variant has a share button, so it is wired only when assigned.
        if (btn_fbShare != null)
        {
            EventDelegate.Add(btn_fbShare.onClick, OnBtnShareClick);
        }
        EventDelegate.Add(ButtonCaptureScreenshot.onClick, OnClickCaptureScreenshot);
        if (LanguageManager.GetSingleton().GetLanguageIndex() == 0)
        {
            ButtonQQGroup.gameObject.SetActive(value: true);
        }
        else
        {
            ButtonQQGroup.gameObject.SetActive(value: false);
        }
        Debug.Log("---------here----------");
        UpdateNoAdAvaliable();
        UpdateAdAvaliable();
        // This overrides the language-based choice above, so the button's final visibility follows
        // DriverManager.ThirdPartyShare.
        ButtonQQGroup.gameObject.SetActive(DriverManager.ThirdPartyShare);
        // Hides the remove-ads button once a NoAdsSoldOut message arrives; OnDestroy removes the
        // observer.
        MessageDispatcher.AddObserver(UpdateNoAdAvaliable, RSMessageType.NoAdsSoldOut);
        UpdateAdAvaliable();
    }

    private void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(UpdateNoAdAvaliable, RSMessageType.NoAdsSoldOut);
    }

    private void UpdateNoAdAvaliable()
    {
        if (ButtonNoAd == null)
        {
            Debug.Log("button ad null!");
        }
        else if (PlayerDataPrefs.GetSingleton().GetPlayerData().NoAds == 1)
        {
            ButtonNoAd.gameObject.SetActive(value: false);
        }
    }

    public void UpdateGoldLabel(object count)
    {
        if (LabelGold != null)
        {
            LabelGold.text = count.ToString();
        }
    }

    private void OnEnable()
    {
        // The revive flag is consumed here, so the video ad plays once per settlement rather than
        // on every enable.
        if (BattleManager.GetSingleton().ReviveHero)
        {
            Debug.Log("播放一条视频广告啦啦啦!");
            Utility.PlayVideoAd(WAY_OF_WATCH.Revive, isCanSwitchMusic: false);
            BattleManager.GetSingleton().ReviveHero = false;
        }
        UpdateAdAvaliable();
        ButtonQQGroup.gameObject.SetActive(DriverManager.ThirdPartyShare);
        BattleData battleData = OperateManager.GetSingleton().GetHero().GetBattleData();
        perfect.text = battleData.perfect.ToString();
        good.text = battleData.good.ToString();
        miss.text = battleData.miss.ToString();
        maxCombo.text = battleData.maxCombo.ToString();
        int cottageRecord = ProxyManager.cottageGameDataProxy.GetCottageRecord();
        record.text = cottageRecord.ToString();
        // Integer division by 100 truncates, so 12345 points display as 123; the gold label is
        // derived the same way.
        int displayScore = battleData.point / 100;
        score.text = displayScore.ToString();
        if (LabelGold != null)
        {
            UpdateGoldLabel(BattleManager.GetSingleton().GoldCountInGame / 100);
        }
        // Icons start hidden and are revealed by ShowTalentIcon after a delay; this sprite's
        // presence marks variants that have the talent row.
        if (SpriteItemGoodToPerfect != null)
        {
            SpriteItemGoodToPerfect.gameObject.SetActive(value: false);
            SpriteItemGold.gameObject.SetActive(value: false);
            SpriteItemScore.gameObject.SetActive(value: false);
            SPriteItemVIP.gameObject.SetActive(value: false);
            StartCoroutine(ShowTalentIcon());
        }
        // On a loss, the battle data is reset only after the labels above have already copied its
        // values.
        if (!BattleManager.GetSingleton().GameResult)
        {
            OperateManager.GetSingleton().GetHero().GetBattleData()
                .Reset();
        }
        if (newobj != null)
        {
            newobj.SetActive(value: false);
            // The new-record flag is cleared as it is read, so the icon appears once per record.
            if (BattleManager.GetSingleton().NewRecord)
            {
                BattleManager.GetSingleton().NewRecord = false;
                StartCoroutine(ShowNewRecordIcon());
            }
        }
        // Tasks exist only for regular levels; endless and festival runs skip this block and leave
        // LevelId unchanged.
        if (BattleManager.GetSingleton().CottageBattleState != BattleState.Infinite && BattleManager.GetSingleton().CottageBattleState != BattleState.Festival)
        {
            CottageData cottageData = ProxyManager.cottageGameDataProxy.GetCottageData(BattleManager.DifficultyMode);
            LevelId = cottageData.cottageID;
            CottageTemplate cottageTemplate = ProxyManager.cottageDataProxy.GetTemplateById(cottageData.cottageID);
            if (cottageTemplate != null)
            {
                // RealTask yields comma-separated task ids, and entry i feeds task item i. Both it
                // and cottageData.task must have at least task.Count entries; a task value above 0
                // marks the task as completed.
                string[] taskIdTexts = ProxyManager.cottageGameDataProxy.RealTask(cottageTemplate).Split(',');
                for (int i = 0; i < task.Count; i++)
                {
                    int taskId = int.Parse(taskIdTexts[i]);
                    taskIds.Add(taskId);
                    task[i].IniteTaskItem(taskId, cottageData.task[i] > 0);
                }
            }
        }
        Hero hero = OperateManager.GetSingleton().GetHero();
        BattleData heroData = hero.GetBattleData();
        int modelId = -1;
        int count = -1;
        // Every slot is hidden first, then one slot is filled per loot item, so RewardItemList
        // needs at least as many slots as there are loot items.
        for (int j = 0; j < RewardItemList.Count; j++)
        {
            RewardItemList[j].gameObject.SetActive(value: false);
        }
        for (int k = 0; k < heroData.lootItems.Count; k++)
        {
            modelId = heroData.lootItems[k].modelId;
            count = heroData.lootItems[k].count;
            RewardItemList[k].SetItem(modelId, count);
        }
        StartCoroutine(ShowRewardItem(heroData));
    }

    /// <summary>
    /// True only after a win on level 1002, 1003 or 1004 whose reward has not yet been recorded in
    /// PlayerPrefs.
    /// </summary>
    public bool RewardLevel()
    {
        if (!BattleManager.GetSingleton().GetGameResult())
        {
            return false;
        }
        if (LevelId == 1002 || LevelId == 1003 || LevelId == 1004)
        {
            if (UnGotReward())
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public bool UnGotReward()
    {
        // "null" is the default returned when the key is absent, so any stored value counts as
        // claimed.
        return PlayerPrefs.GetString("Reward_" + LevelId, "null") == "null";
    }

    public void GetReward()
    {
        // Once this key is written, RewardLevel turns false and Update stops processing rewards
        // for this level.
        PlayerPrefs.SetString("Reward_" + LevelId, "ok");
    }

    private void Update()
    {
        timeDelta += RealTime.deltaTime;
        if (timeDelta > 1f)
        {
            timeDelta = 0f;
            UpdateAdAvaliable();
        }
        // Everything below runs only for reward-eligible levels; ad refreshing above runs on every
        // frame regardless.
        if (!RewardLevel())
        {
            return;
        }
        TimeCounter++;
        if (!InitRewardData)
        {
            InitReward();
        }
        if (TimeCounter < 20)
        {
            return;
        }
        // Each branch waits until UIAchievementReward is closed, counts five more frames, shows
        // the entry at RewardIndex, and then advances. With three entries, popups open for indices
        // 0, 1 and 2, and showing index 2 records the claim.
        if (RewardIndex == 0 && !UIPanelManager.Instance.IsUIOpened("UIAchievementReward"))
        {
            if (RewardIndex < RewardData.Count)
            {
                counter++;
                if (counter >= 5)
                {
                    counter = 0;
                    ShowReward();
                    RewardIndex = 1;
                }
            }
        }
        else if (RewardIndex == 1 && !UIPanelManager.Instance.IsUIOpened("UIAchievementReward"))
        {
            if (RewardIndex < RewardData.Count)
            {
                counter++;
                if (counter >= 5)
                {
                    counter = 0;
                    ShowReward();
                    RewardIndex = 2;
                }
            }
        }
        else if (RewardIndex == 2 && !UIPanelManager.Instance.IsUIOpened("UIAchievementReward") && RewardIndex < RewardData.Count)
        {
            counter++;
            if (counter >= 5)
            {
                ShowReward();
                RewardIndex = 3;
                counter = 0;
            }
        }
    }

    /// <summary>
    /// Waits 0.3 seconds, raises ShowFlag, and then shows the entry at the current RewardIndex.
    /// </summary>
    public IEnumerator ShowReward1()
    {
        yield return new WaitForSeconds(0.3f);
        ShowFlag = true;
        ShowReward();
    }

    public void ShowReward()
    {
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_reward", is3DAudio: false, isCameraFollow: false, isLoop: false, 120f);
        // The claim is saved when the last entry is about to open, before the player has dismissed
        // it.
        if (RewardIndex == RewardData.Count - 1)
        {
            GetReward();
        }
        Debug.Log(" UIAchievementReward.RewardData :" + UIAchievementReward.RewardData);
        // The entry goes through a static field set before OpenUI, so the reward dialog can read
        // it when it opens.
        UIAchievementReward.RewardData = RewardData[RewardIndex];
        UIPanelManager.Instance.OpenUI("UIAchievementReward");
    }

    public void InitReward()
    {
        string rewardText = string.Empty;
        // Any other LevelId leaves rewardText empty, and splitting it gives one empty entry.
        switch (LevelId)
        {
            case 1002:
                rewardText = "3,301,10&1,100,1000&2,16,2";
                break;
            case 1003:
                rewardText = "3,301,10&1,100,1000&2,16,2";
                break;
            case 1004:
                rewardText = "3,301,10&1,100,1000&2,16,2";
                break;
        }
        // For levels 1002–1004 the text splits into three entries. This runs once per panel
        // because InitRewardData blocks later calls, and entries are appended to RewardData.
        string[] rewardEntries = rewardText.Split('&');
        for (int i = 0; i < rewardEntries.Length; i++)
        {
            RewardData.Add(rewardEntries[i]);
            Debug.Log("value:" + rewardEntries[i]);
        }
        RewardIndex = 0;
        InitRewardData = true;
    }

    /// <summary>
    /// There are three outcomes: no roulette ad available gives NO_AD_TIME_UP; an ad available
    /// while DriverManager's countdown has stopped gives AD_UPDATE; an ad available while the
    /// countdown is still running gives NO_AD.
    /// </summary>
    public void UpdateAdAvaliable()
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        if (!playerData.IsAdAvaliable(WAY_OF_WATCH.Roulette))
        {
            NoAdWithTimeUp();
        }
        else if (DriverManager.GetSingleton().CountDown.StopUpdate)
        {
            if (playerData.IsAdAvaliable(WAY_OF_WATCH.Roulette))
            {
                AdUpdate();
            }
            else
            {
                NoAdWithTimeUp();
            }
        }
        else
        {
            NoAd();
        }
    }

    public void AdUpdate()
    {
        // Roulette may be unassigned on some variants, so each state setter checks it first.
        if (Roulette != null)
        {
            Roulette.SetState(ROULETTE_STATE.AD_UPDATE);
        }
    }

    public void NoAd()
    {
        if (Roulette != null)
        {
            Roulette.SetState(ROULETTE_STATE.NO_AD);
        }
    }

    public void NoAdWithTimeUp()
    {
        if (Roulette != null)
        {
            Roulette.SetState(ROULETTE_STATE.NO_AD_TIME_UP);
        }
    }

    public void DisableAd()
    {
    }

    public void EnableAd()
    {
    }

    /// <summary>
    /// After one second, each non-null cottage item whose effect is PointAdd, GoldAdd or
    /// Good2Perfect replays its tween and shows its icon; other effects are ignored. Any VIPType
    /// other than 0 also shows the VIP icon.
    /// </summary>
    public IEnumerator ShowTalentIcon()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < ProxyManager.bagDataProxy.CottageItem.Count; i++)
        {
            ItemTemplate itemTemplate = ProxyManager.bagDataProxy.CottageItem[i];
            if (itemTemplate != null)
            {
                switch ((BagiItemType)itemTemplate.effect)
                {
                    case BagiItemType.PointAdd:
                        TweenerScore.ResetToBeginning();
                        TweenerScore.PlayForward();
                        SpriteItemScore.gameObject.SetActive(value: true);
                        break;
                    case BagiItemType.GoldAdd:
                        TweenerItemGold.ResetToBeginning();
                        TweenerItemGold.PlayForward();
                        SpriteItemGold.gameObject.SetActive(value: true);
                        break;
                    case BagiItemType.Good2Perfect:
                        TweenerGoodToPerfect.ResetToBeginning();
                        TweenerGoodToPerfect.PlayForward();
                        SpriteItemGoodToPerfect.gameObject.SetActive(value: true);
                        break;
                }
            }
        }
        if (ProxyManager.playerDataProxy.VIPType != 0)
        {
            TweenerVIP.ResetToBeginning();
            TweenerVIP.PlayForward();
            SPriteItemVIP.gameObject.SetActive(value: true);
        }
    }

    public IEnumerator ShowNewRecordIcon()
    {
        yield return new WaitForSeconds(0.5f);
        newobj.SetActive(value: true);
    }

    /// <summary>
    /// Opens one slot every 0.1 seconds, with the first slot opening after the first wait; nothing
    /// happens when there is no loot.
    /// </summary>
    public IEnumerator ShowRewardItem(BattleData heroData)
    {
        int index = 0;
        if (heroData.lootItems.Count != 0)
        {
            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                if (index >= heroData.lootItems.Count)
                {
                    break;
                }
                RewardItemList[index].Open();
                index++;
            }
        }
    }

    public bool PopupRateUs()
    {
        // Needs a successful result, no earlier cancel, and a success count divisible by 3 (0, 3,
        // 6, …). Utility.PopUpRateUs is called only when all of the earlier conditions hold.
        if (SettlementType == SETTLEMENT_TYPE.SUCCEED && !DriverManager.RateUsCancel && ProxyManager.playerDataProxy.PlayerSuccessCountForRateUs % 3 == 0 && Utility.PopUpRateUs())
        {
            return true;
        }
        return false;
    }

    public bool PopupBindFb()
    {
        // Requires IsBindedFB() to be true, a successful result, neither prompt cancelled, and a
        // success count divisible by the configured ShowBindFBGuideFrequence.
        if (ProxyManager.playerDataProxy.IsBindedFB() && SettlementType == SETTLEMENT_TYPE.SUCCEED && !DriverManager.RateUsCancel && !DriverManager.BindFbCancel && ProxyManager.playerDataProxy.PlayerSuccessCountForRateUs % ProxyManager.dataConfigDataProxy.ShowBindFBGuideFrequence == 0)
        {
            UIPanelManager.Instance.OpenUI("UIBindFBGuide");
            return true;
        }
        return false;
    }

    private void OnClickBack()
    {
        // The rate-us prompt takes priority and the bind prompt is tried only when it does not
        // appear; if either appears, the panel stays open and nothing else happens.
        if (!PopupRateUs() && !PopupBindFb())
        {
            string settlementName = GetSettlementName();
            if (BattleManager.GetSingleton().CottageBattleState == BattleState.Infinite || BattleManager.GetSingleton().CottageBattleState == BattleState.Festival)
            {
                BattleManager.GetSingleton().SetBackType(BACK_TYPE.INFINITE_EXIT);
            }
            else
            {
                BattleManager.GetSingleton().SetBackType(BACK_TYPE.MAP_COTTAGE);
            }
            // The panel closes under its variant name before QuitGame runs.
            UIPanelManager.Instance.CloseUI(settlementName);
            BattleManager.GetSingleton().QuitGame();
        }
    }

    public string GetSettlementName()
    {
        if (SettlementType == SETTLEMENT_TYPE.SUCCEED)
        {
            return "UISettlement";
        }
        if (SettlementType == SETTLEMENT_TYPE.FAILED)
        {
            return "UISettlement_fail";
        }
        if (SettlementType == SETTLEMENT_TYPE.INFINITE)
        {
            return "UISettlement_endless_mode";
        }
        // An unrecognized SettlementType yields an empty name.
        return string.Empty;
    }

    private void OnClickNoAd()
    {
        if (UIPanelManager.Instance.OpenUI("UISecondConfirm"))
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click", is3DAudio: false, isCameraFollow: false, isLoop: false, 120f);
            ShopTemplate templateByProductIdentifier = ProxyManager.shopDataProxy.GetTemplateByProductIdentifier("com.lannomex.runmusic.yx.disablead");
            // The fallback is CurrencyPrice divided by 100 with a currency prefix (199 becomes
            // 1.99). It is used only when the payment manager returns an empty price string.
            float fallbackPrice = templateByProductIdentifier.CurrencyPrice / 100f;
            string text;
            string productPrice = PaymentManager.GetSingleton().GetProductPrice(templateByProductIdentifier.ProductIdentifier);
            text = ((!(productPrice != string.Empty)) ? (Utility.Currency() + " " + fallbackPrice) : productPrice);
            // ConfirmRemoveAd runs when the player confirms in the second-confirm dialog.
            UISecondConfirm.GetSingleton().Show(text, TEXT_DEFINES.ID.describe_39, ConfirmRemoveAd);
        }
    }

    public void ConfirmRemoveAd()
    {
        ShopTemplate templateByProductIdentifier = ProxyManager.shopDataProxy.GetTemplateByProductIdentifier("com.lannomex.runmusic.yx.disablead");
        // The template is null-checked before the purchase request is made.
        if (templateByProductIdentifier != null)
        {
            Debug.Log(templateByProductIdentifier.ProductIdentifier);
            ProxyManager.playerDataProxy.Purchase(templateByProductIdentifier.ProductIdentifier, templateByProductIdentifier.CurrencyPrice, templateByProductIdentifier.PropId, string.Empty, string.Empty);
        }
    }

    private void OnClickQQGroup()
    {
    }

    private void OnClickOK()
    {
        OnClickBack();
    }

    private void OnClickAd()
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
    }

    /// <summary>
    /// Hides the pause button, ad controls, group button, capture button and roulette so they stay
    /// out of the screenshot. ShowElementForGame recomputes their visibility afterwards rather than
    /// restoring saved states.
    /// </summary>
    private void HideElementForCapture()
    {
        UIBattleMain.GetSingleton().HidePauseButton();
        CaptureState = true;
        ButtonNoAd.gameObject.SetActive(value: false);
        ButtonQQGroup.gameObject.SetActive(value: false);
        ButtonCaptureScreenshot.gameObject.SetActive(value: false);
        Roulette.gameObject.SetActive(value: false);
    }

    private void ShowElementForGame()
    {
        CaptureState = false;
        ButtonCaptureScreenshot.gameObject.SetActive(value: true);
        UIBattleMain.GetSingleton().ShowPauseButton();
        MainPanel.SetActive(value: true);
        UpdateAdAvaliable();
        if (LanguageManager.GetSingleton().GetLanguageIndex() == 0)
        {
            // As in Start, the second call overrides the first, so ThirdPartyShare decides
            // visibility for language 0.
            ButtonQQGroup.gameObject.SetActive(value: true);
            ButtonQQGroup.gameObject.SetActive(DriverManager.ThirdPartyShare);
        }
        else
        {
            ButtonQQGroup.gameObject.SetActive(value: false);
        }
        ButtonNoAd.gameObject.SetActive(PlayerDataPrefs.GetSingleton().GetPlayerData().NoAds != 1);
        Roulette.gameObject.SetActive(value: true);
    }

    private void OnClickCaptureScreenshot()
    {
        // Preloading makes UICapture exist before the IsInitialized check; when no instance
        // exists, the restore callback is not registered.
        UIPanelManager.Instance.PreloadUI("UICapture");
        HideElementForCapture();
        if (UICapture.IsInitialized())
        {
            UICapture.GetSingleton().SetDelegate(CAPTURE_TYPE.Settlement, null, ShowElementForGame);
        }
        // The capture runs only if the share-info overlay opens; the elements have already been
        // hidden before this point.
        if (UIPanelManager.Instance.OpenUI("UIShareInfo"))
        {
            StartCoroutine(Capture());
        }
    }

    public IEnumerator Capture()
    {
        // Waits for DriverManager's capture coroutine to finish, so the overlay is still visible
        // while the screenshot is taken.
        yield return StartCoroutine(DriverManager.GetSingleton().CaptureDisplayPanelScreenShotTexture());
        UIPanelManager.Instance.CloseUI("UIShareInfo");
        MainPanel.SetActive(value: false);
        UIPanelManager.Instance.OpenUI("UICapture");
        // FacebookShare starts true, so the first capture also shares. Afterwards it is false
        // until the share button sets it again.
        if (FacebookShare)
        {
            FacebookShare = false;
            FaceBookManager.Instance.Share();
        }
    }

    private void OnClickRestart()
    {
        if (!PopupRateUs() && !PopupBindFb())
        {
            // Endless and festival runs take the back type from the player data, and endless also
            // consumes any pending revive ad; other runs restart the current map level.
            switch (BattleManager.GetSingleton().CottageBattleState)
            {
                case BattleState.Infinite:
                    BattleManager.GetSingleton().SetBackType(ProxyManager.playerDataProxy.GetBackTypeWithSpecialCottage());
                    if (BattleManager.GetSingleton().ReviveHero)
                    {
                        Debug.Log("播放一条视频广告啦啦啦!无尽关卡");
                        Utility.PlayVideoAd(WAY_OF_WATCH.Revive, isCanSwitchMusic: false);
                        BattleManager.GetSingleton().ReviveHero = false;
                    }
                    break;
                case BattleState.Festival:
                    BattleManager.GetSingleton().SetBackType(ProxyManager.playerDataProxy.GetBackTypeWithSpecialCottage());
                    break;
                default:
                    BattleManager.GetSingleton().SetBackType(BACK_TYPE.MAP_COTTAGE_RESTART);
                    break;
            }
            // The restart coroutine is started before the panel is closed.
            StartCoroutine(BattleManager.GetSingleton().Restart());
            string settlementName = GetSettlementName();
            UIPanelManager.Instance.CloseUI(settlementName);
        }
    }

    private void OnBtnShareClick()
    {
        // Setting the flag makes the following Capture call FaceBookManager.Instance.Share once
        // the UICapture dialog is open.
        FacebookShare = true;
        OnClickCaptureScreenshot();
    }
}
