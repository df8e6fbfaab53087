/*
 * Runs the map dialog, where the player picks a stage, cycles between stages with the arrows,
 * switches between easy and hard difficulty, and opens a cottage popup. Awake registers a static
 * singleton and OnDestroy clears it. Start wires the handlers, subscribes to gold and tip
 * messages, applies the stored difficulty, and one frame later runs UnlockCottage, which either
 * plays the unlock animation for a newly unlocked cottage or centers and opens the current stage.
 * UnlockCottageFlag, RestartCottageFlag, PopupCottageBydelayFlag and LockBackDark block closing
 * the stage or the dialog while animations or delayed popups are pending. Cottage ids keep the
 * stage index in the thousands and the one-based cottage number in the remainder.
 */
using DG.Tweening;
using fastJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIMap : UIDialogBase
{
    /// <summary>
    /// Name returned by GetUIName and passed to UIPanelManager.CloseUI when the dialog closes.
    /// </summary>
    public const string UIName = "UIMap";

    #region Variables
    //Public           
    public List<UIStage> mStages;
    public UIButton mBack;
    public Transform mCenter;

    public MapState mMspState;
    /// <summary>
    /// Stage that is currently selected, or null. SetStage sets it, and CloseStage,
    /// CutMapWithoutLimit and OnDisable close it.
    /// </summary>
    public UIStage mCurrentStage = null;
    public UIButton mDarkPress;

    public UIButton mLeftArrow;
    public UIButton mRightArrow;
    public UILabel uimoney;
    public UILabel uigold;
    public GameObject mDark;
    public GameObject scrollDrag;
    public UISprite mapBg;
    public GameObject newBieCottage;
    public UITable mapTable;
    public UIScrollView scrollView;
    public UISprite uititleDifficulty;
    public UILabel LabelDifficulty;
    public UICenterOnChild centerChild;
    public Animation unlockCottage;
    public UIToggle easy;
    public UIToggle hard;
    public UIScrollView ScrollView;

    public GameObject starCount;
    public UILabel starCountNumber;

    public GameObject chapterLock;
    public UILabel chapterLockContent;
    public GameObject BackDark;

    public UIToggle toggleHard;
    public UIToggle toggleEasy;
    public GameObject dragMask;

    public List<UIFuncTip> newfunc;

    public UIUnlockCottage unlockCottageAnim;
    public GameObject ObjectNewCottageUnlock;
    public GameObject NewGiftArrow;

    /// <summary>
    /// False while a cottage unlock animation runs. CloseStage ignores requests until
    /// UnlockAnimOver or PopupCottage sets it back to true.
    /// </summary>
    public bool UnlockCottageFlag = true;
    /// <summary>
    /// False from StartPopupCottageWithDelay until 0.2 seconds after the delayed popup, so
    /// CloseStage does nothing in that window.
    /// </summary>
    public bool RestartCottageFlag = true;

    /// <summary>
    /// When set, the next OnEnable clears it and opens mStages[1] after 0.6 seconds.
    /// </summary>
    public bool NextCottageGuide = false;

    public ScrollArrow ScrollArrowItem = null;

    /// <summary>
    /// Static, so the last stage id given to SetStage outlives this dialog instance.
    /// </summary>
    public static int CurrentStageId = 0;
    public static int CurrentCottageId = -1;
    public static bool StageIdFlag = false;

    public GameObject leftTips;
    public GameObject rightTips;
    /// <summary>
    /// Consumed once by OnEnable, which runs CheckScrollGuide and then resets the flag.
    /// </summary>
    public static bool EnterByClick = false;


    /// <summary>
    /// Set by OnEnable when the guide asks to lock the scroll view. While true, Close returns
    /// without closing the dialog.
    /// </summary>
    public bool LockBackDark = false;

    /// <summary>
    /// True from PopupCottage(float, int) until its delayed popup has run. CloseStage is blocked
    /// meanwhile.
    /// </summary>
    public bool PopupCottageBydelayFlag = false;

    /// <summary>
    /// Set in UnlockCottage when the battle return type was a map cottage or a cottage restart.
    /// </summary>
    bool NotUnlock = false;

    /// <summary>
    /// UnlockStage waits frame by frame while this is true.
    /// </summary>
    public bool isStageAinmPlaying;
    #endregion

    #region override
    public override string GetUIName()
    {
        return UIName;
    }
    #endregion

    #region Initialization
    private static UIMap _instance = null;
    /// <summary>
    /// Returns null before Awake and after OnDestroy.
    /// </summary>
    static public UIMap GetSingleton() { return _instance; }
    static public bool IsInitialized() { return _instance != null; }
    void Awake()
    {
        // Runs base setup first, then registers this instance as the singleton.
        base.Awake();
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
        // Removes the observers added in Start, so the dispatcher stops calling into a destroyed
        // dialog.
        MessageDispatcher.RemoveObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
        MessageDispatcher.RemoveObserverWithParam(UpdateNewFunc, RSMessageType.TipReresh);
    }

    /// <summary>
    /// Runs as a coroutine so the unlock sequence can start one frame after setup.
    /// </summary>
    protected IEnumerator Start()
    {
        EventDelegate.Add(mBack.onClick, OnClickClose);
        EventDelegate.Add(mDarkPress.onClick, OnClickDark);
        EventDelegate.Add(mLeftArrow.onClick, OnClickLeft);
        EventDelegate.Add(mRightArrow.onClick, OnClickRight);
        EventDelegate.Add(easy.onChange, OnClickEasy);
        EventDelegate.Add(hard.onChange, OnClickHard);
        UIEventListener.Get(dragMask).onClick += OnClickDarkBack;
        UIEventListener.Get(BackDark).onClick += OnClickBack;

        // The arrows stay hidden until ActivateDark(true) shows them together with the dark
        // overlay.
        mLeftArrow.gameObject.SetActive(false);
        mRightArrow.gameObject.SetActive(false);

        starCount.SetActive(false);
        chapterLock.SetActive(false);
        NewGiftArrow.SetActive(false);

        // Fills the gold label once before subscribing, so it is correct even if no change message
        // arrives.
        UpdateCost();
        MessageDispatcher.AddObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
        MessageDispatcher.AddObserverWithParam(UpdateNewFunc, RSMessageType.TipReresh);

        // Applies the stored difficulty without replaying the open tweens.
        ShowDifficulty(false);

        centerChild.onCenter += OnCenter;
        // Waits one frame. The unlock path then also waits until the panel state reaches Opened.
        yield return 1;
        StartCoroutine(UnlockCottage());
    }

    /// <summary>
    /// After the delay this opens the newcomer gift bag panel and shows no arrow.
    /// </summary>
    IEnumerator GuideArrow(float duration)
    {
        yield return new WaitForSeconds(duration);

        GiftBagManager.Instance.ShowGiftBagPanel(GiftBagType.Newcommer, null);
        
    }

    public void ShowGuideArrow(float duration)
    {
        StartCoroutine(GuideArrow(duration));
    }

    /// <summary>
    /// Flips the hard tab only when the current difficulty is not easy. OnClickEasy calls this when
    /// it consumes BackToHomeTownFlag.
    /// </summary>
    public void SwitchDifficultyByManual()
    {
        if (ProxyManager.cottageGameDataProxy.Difficulty != DIFFICULTY_MODE.EASY)
        {
            GetSingleton().toggleHard.value = !GetSingleton().toggleHard.value;
        }
    }

    /// <summary>
    /// Disables both difficulty tab colliders so neither tab can be clicked. UnlockTab turns them
    /// back on.
    /// </summary>
    public void LockTab()
    {
        toggleEasy.GetComponent<BoxCollider>().enabled = false;
        toggleHard.GetComponent<BoxCollider>().enabled = false;
    }

    public void UnlockTab()
    {
        toggleEasy.GetComponent<BoxCollider>().enabled = true;
        toggleHard.GetComponent<BoxCollider>().enabled = true;
    }

    public void SetStage(UIStage stage) // Store current stage for arrow guide purpose
    {
        if (PlayerGuideManager.GetSingleton().IsGuideFlowRunning())
        {
            // Each stage selection moves a running guide flow on by one step.
            StartCoroutine(UIGuideGameFlow.GetSingleton().NextStep());
        }

        var proxy = ProxyManager.cottageGameDataProxy;
        mCurrentStage = stage;
        if (stage != null)
        {
            CurrentStageId = stage.mStageID;
        }

        if (mCurrentStage != null)
        {
            // A stage is locked only when its id is above 0 and the chapter is not unlocked for
            // the current difficulty. Stage 0 is never locked.
            bool locked = stage.mStageID > 0 && proxy.HasChapterUnlock(proxy.Difficulty, stage.mStageID) == false;
            if (locked)
            {
                starCount.SetActive(false);
                chapterLock.SetActive(true);

                var unlockProxy = ProxyManager.unlockTemplateProxy;

                var unlockTemplate = (UNetPkg.UnlockTemplate)null;
                if (proxy.Difficulty == DIFFICULTY_MODE.EASY)
                {
                    unlockTemplate = unlockProxy.GetTemplate(UnlockType.Chapter, stage.mStageID);

                }
                else
                {
                    unlockTemplate = unlockProxy.GetTemplate(UnlockType.HardMode, stage.mStageID);
                }
                // For stage ids above 5 any template is dropped, so the generic describe_10 text
                // is shown instead.
                if (mCurrentStage.mStageID > 5)
                {
                    unlockTemplate = null;
                }

                if (unlockTemplate != null)
                {
                    // The template desc holds a numeric text id. int.Parse throws if it is not
                    // numeric.
                    chapterLockContent.text = Utility.GetString((TEXT_DEFINES.ID)int.Parse(unlockTemplate.desc));
                }
                else
                {
                    chapterLockContent.text = Utility.GetString(TEXT_DEFINES.ID.describe_10);
                }
            }
            else
            {
                chapterLock.SetActive(false);
                // The star panel is shown only for stage ids above 0. For stage 0 it keeps its
                // previous visibility, but its label is still updated.
                if (stage.mStageID > 0)
                {
                    starCount.SetActive(true);
                }

                // A chapter with 12 stars in the current difficulty shows "X12".
                starCountNumber.text = "X" + proxy.GetStarCountOfChapter(proxy.Difficulty, mCurrentStage.mStageID).ToString();
            }
        }
        else
        {
            starCount.SetActive(false);
            chapterLock.SetActive(false);
        }
    }

    public void DisableScrollView()
    {
        ScrollView.enabled = false;
    }

    public void EnableScrollView()
    {
        ScrollView.enabled = true;
    }

    void OnClickBack(GameObject obj)
    {
        Close();
    }

    void OnClickClose()
    {
        Close();
    }

    void Close()
    {
        // Closing is refused when IsOpen reports the close event as unavailable, or while the
        // guide holds LockBackDark.
        if (IsOpen(EVENT_ID.MAP_CLOSE) == false)
        {
            return;
        }
        if (LockBackDark == true)
        {
            return;
        }
        // Restores the background music volume before the dialog is closed.
        FMODAudioPlayer.SharedInstance().ResumeBgMusicVolume();
        UIPanelManager.Instance.CloseUI(UIName);
    }

    public void ActivateDark(bool active)
    {
        // The overlay, its press area and both arrows switch together, and the scroll drag area
        // does the opposite, so the map cannot be dragged while a stage is open.
        mDark.SetActive(active);
        mDarkPress.gameObject.SetActive(active);
        mLeftArrow.gameObject.SetActive(active);
        mRightArrow.gameObject.SetActive(active);

        scrollDrag.SetActive(!active);
    }

    public void SetMapTips(int _stageIndex, bool _isSelect)
    {
        if (_isSelect)
        {
            // The query with false drives rightTips and the query with true drives leftTips.
            bool showLeftTips = ProxyManager.playerDataProxy.IsShowTips(_stageIndex, false, ProxyManager.cottageGameDataProxy.Difficulty);
            bool showRightTips = ProxyManager.playerDataProxy.IsShowTips(_stageIndex, true, ProxyManager.cottageGameDataProxy.Difficulty);
            Debug.Log("NORROTRO::" + showLeftTips + "____" + showRightTips);
            leftTips.SetActive(showRightTips);
            rightTips.SetActive(showLeftTips);
        }
        else
        {
            // When deselected, both tips are hidden.
            leftTips.SetActive(_isSelect);
            rightTips.SetActive(_isSelect);
        }
    }

    void OnClicDragMask(GameObject o)
    {
        CloseStage();
    }

    /// <summary>
    /// Wired to dragMask in Start. Like the other dark handlers, it goes through CloseStage's
    /// guards.
    /// </summary>
    void OnClickDarkBack(GameObject o)
    {
        CloseStage();
    }

    void OnClickDark()
    {
        CloseStage();
    }

    public void CloseStage()
    {
        // Each guard below makes the close request a no-op while an event gate, unlock animation,
        // restart delay or delayed popup is pending, or when no stage is selected.
        if (IsOpen(EVENT_ID.MAP_DARK) == false)
        {
            return;
        }
        if (UnlockCottageFlag == false)
        {
            return;
        }
        if (RestartCottageFlag == false)
        {
            return;
        }
        if (PopupCottageBydelayFlag == true)
        {
            return;
        }
        if (mCurrentStage == null)
        {
            return;
        }
        mCurrentStage.Close();
    }

    void OnClickLeft()
    {
        CutMap(DIRECTION.LEFT);
    }

    public void UpdateCost()
    {
        uigold.text = ProxyManager.playerDataProxy.mPlayer.gold.ToString();
    }

    void OnClickRight()
    {
        CutMap(DIRECTION.RIGHT);
    }

    public void CutMap(DIRECTION direction)
    {
        // The arrow buttons are gated per direction. CutMapWithoutLimit skips this gate.
        if (IsOpen(direction == DIRECTION.LEFT ? EVENT_ID.MAP_ARROW_LEFT : EVENT_ID.MAP_ARROW_RIGHT) == false)
        {
            return;
        }
        CutMapWithoutLimit(direction);
    }

    public void CutMapWithoutLimit(DIRECTION direction)
    {
        if (mCurrentStage == null)
        {
            return;
        }
        // FindIndex returns -1 when the current stage is not in the list. Left then gives -2 and
        // wraps to the last stage, and right gives 0.
        int stageIndex = mStages.FindIndex((UIStage x) => x == mCurrentStage);
        // The index wraps around. With 4 stages, left from 0 selects 3, and right from 3 selects
        // 0.
        if (direction == DIRECTION.LEFT)
        {
            stageIndex -= 1;
            if (stageIndex < 0)
            {
                stageIndex = mStages.Count - 1;
            }
        }
        else
        {
            stageIndex += 1;
            if (stageIndex == mStages.Count)
            {
                stageIndex = 0;
            }
        }
        // Closes the old stage before selecting the new one, then opens the new one as if it had
        // been clicked.
        mCurrentStage.Close();
        SetStage(mStages[stageIndex]);
        mCurrentStage.ClickMap(null);
    }
    #endregion

    #region Mono
    private void OnEnable()
    {
        // The body runs only while a singleton is registered, and it runs on every enable, not
        // just the first.
        if (IsInitialized())
        {
            // Re-applies the difficulty each time the dialog becomes visible again.
            ShowDifficulty(false);
            if (EnterByClick)
            {
                CheckScrollGuide();
                EnterByClick = false;
            }
            if (PlayerGuideManager.LockScrollView)
            {
                PlayerGuideManager.LockScrollView = false;
                LockBackDark = true;
                DisableScrollView();
            }
            if (NextCottageGuide)
            {
                NextCottageGuide = false;
                PopupChapter(0.6f, 1);
            }
        }
    }

    public void CheckScrollGuide()
    {
        // Re-enables the scroll view when the guide flow has ended but the saved guide play is not
        // yet marked complete.
        if (PlayerGuideManager.GetSingleton().IsGuideFlowEnd() == true  && PlayerDataPrefs.GetSingleton().GetPlayerData().GuidePlayComplete == false)
        {
            ScrollView.gameObject.SetActive(true);
            ScrollView.enabled = true;
        }
    }

    void OnDisable()
    {
        // Closes the open stage so it is not left open when the dialog becomes visible again.
        if (mCurrentStage != null)
        {
            mCurrentStage.Close();
        }
    }
    #endregion

    #region public function
    void OnClickDifficulty()
    {
        if (IsOpen(EVENT_ID.MAP_DIFFICULTY) == false)
        {
            return;
        }
        ProxyManager.cottageGameDataProxy.SwitchDifficulty();
        ShowDifficulty(true);
    }

    /// <summary>
    /// onChange fires on both checking and unchecking. The switch happens only when the tab becomes
    /// checked, the difficulty differs and the event gate allows it.
    /// </summary>
    void OnClickEasy()
    {
        // A pending back-to-hometown flag is consumed first and handled by
        // SwitchDifficultyByManual instead of a normal switch.
        if (ScenseManager.GetSingleton().BackToHomeTownFlag == true)
        {
            ScenseManager.GetSingleton().BackToHomeTownFlag = false;
            SwitchDifficultyByManual();
            return;
        }
        if (easy.value == false)
        {
            return;
        }
        if (ProxyManager.cottageGameDataProxy.Difficulty == DIFFICULTY_MODE.EASY)
        {
            return;
        }

        if (IsOpen(EVENT_ID.MAP_DIFFICULTY) == false)
        {
            return;
        }
        ProxyManager.cottageGameDataProxy.SwitchDifficulty();
        ShowDifficulty(true);
    }

    /// <summary>
    /// Follows the same checks as OnClickEasy. It also plays the hard-mode sound and refreshes the
    /// new-cottage tip before switching.
    /// </summary>
    void OnClickHard()
    {
        if (hard.value == false)
        {
            return;
        }
        if (ProxyManager.cottageGameDataProxy.Difficulty == DIFFICULTY_MODE.HARD)
        {
            return;
        }

        if (IsOpen(EVENT_ID.MAP_DIFFICULTY) == false)
        {
            return;
        }
        if (hard.value == true)
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Hard_Level", false, false, false, 120f);
        }
        ProxyManager.funcTipsDataProxy.TipStatusRefresh(FuncTipType.FuncTips_NewCottage, 0, true);
        ProxyManager.cottageGameDataProxy.SwitchDifficulty();
        ShowDifficulty(true);
    }

    /// <summary>
    /// Clears PopupCottageBydelayFlag only after the popup call, so CloseStage stays blocked until
    /// then.
    /// </summary>
    public IEnumerator PopupCottageByDelay(float duration, int cottageid)
    {
        yield return new WaitForSeconds(duration);
        PopupCottage(cottageid);
        PopupCottageBydelayFlag = false;
    }

    /// <summary>
    /// Sets the flag before starting the coroutine, so the block applies from the moment of the
    /// call.
    /// </summary>
    public void PopupCottage(float duration, int cottageid)
    {
        PopupCottageBydelayFlag = true;
        StartCoroutine(PopupCottageByDelay(duration, cottageid));
    }

    public void PopupChapter(float duration, int chapterid)
    {
        StartCoroutine(PopupChaterbyDelay(duration, chapterid));
    }

    /// <summary>
    /// Opens the stage through the singleton after the delay. A chapterid outside mStages throws
    /// when the delay ends.
    /// </summary>
    public IEnumerator PopupChaterbyDelay(float duration, int chapterid)
    {
        yield return new WaitForSeconds(duration);
        UIMap.GetSingleton().mStages[chapterid].ClickMapByManual();
    }

    //重置关卡建筑时做的延时操作
    public void StartPopupCottageWithDelay(float dt,int cottageid)
    {
        // Blocks CloseStage until PopupCottageWidthDelay has opened the cottage and waited another
        // 0.2 seconds.
        RestartCottageFlag = false;

        StartCoroutine(PopupCottageWidthDelay(dt, cottageid));
    }

    public IEnumerator PopupCottageWidthDelay(float dt, int cottageid)
    {
        yield return new WaitForSeconds(dt);
        PopupCottage(cottageid);
        yield return new WaitForSeconds(0.2f);
        RestartCottageFlag = true;
    }

    /// <summary>
    /// Has three outcomes: the guide cottage goes straight into battle, a cottage without data
    /// shows at most a lock hint, and any other cottage opens the target popup.
    /// </summary>
    public void PopupCottage(int cottageId)
    {
        if (UIGuideGameFlow.NewCottageGuideFlag == true)
        {
            UIGuideGameFlow.NewCottageGuideFlag = false;
        }

        CottageData cottageData = ProxyManager.cottageGameDataProxy.GetCottageData(ProxyManager.cottageGameDataProxy.Difficulty, cottageId);
        bool isplayingCottage = (cottageId == GameDefine.GUIDE_COTTAGE_ID);

        // Resets the unlock block here as well, so a popup always leaves CloseStage allowed.
        UnlockCottageFlag = true;
        if (isplayingCottage)
        {
            ProxyManager.cottageGameDataProxy.CottageID = cottageId;
            if (PlayerGuideManager.GetSingleton().IsGuideFlowRunning())
            {
                StartCoroutine(UIGuideGameFlow.GetSingleton().NextStep());
            }

            // The guide cottage switches to the battle state without opening the target popup.
            StateManager.GetSingleton().SetNextState(GAMESTATE.GAME_STATE_BATTLE);
            return;
        }

        if (UIGuideGameFlow.IsInitialized() && UIGuideGameFlow.GetSingleton().ArrowMapCottage.activeInHierarchy)
        {
            UIGuideGameFlow.GetSingleton().ArrowMapCottage.SetActive(false);
        }

        if (cottageData == null && !isplayingCottage)
        {
			// A lock hint is considered only when ExceptCottageId is true or the cottage number is
			// not 6.
			if(Utility.ExceptCottageId(cottageId) || cottageId % 1000 != 6) {
				if (ProxyManager.cottageGameDataProxy.Difficulty == DIFFICULTY_MODE.EASY) 
				{
	                // In easy mode, ids below 5006 with a cottage number above 1 name the previous
	                // cottage. For example, 2003 gives describe_20 followed by "2-2".
	                if(cottageId < 5006) {
	                    int cottageNumber = cottageId % 1000;
	                    if(cottageNumber > 1) {
	                        UIUtility.PopupConfirm(Utility.GetString(TEXT_DEFINES.ID.describe_20) + cottageId/1000 + "-" + (cottageId % 1000 - 1), null);
	                    }
	                }
	            }
	            else 
	            {
	                // In hard mode, the hint text comes from the HardCottage unlock template, if
	                // there is one.
	                UNetPkg.UnlockTemplate unlockTemplate = ProxyManager.unlockTemplateProxy.GetTemplate(UnlockType.HardCottage, cottageId);
	                if(unlockTemplate != null) {
	                    UIUtility.PopupConfirm(Utility.GetString((TEXT_DEFINES.ID)int.Parse(unlockTemplate.desc)), null);
	                }
	            }
			}
            // Every cottage without data stops here without opening the popup.
            return;
        }

        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_pop_level", false, false, false, 120f);
        // Stores the chosen cottage in the proxy and requests an incentivized ad for
        // "shopfreeitem" before opening the target popup.
        ProxyManager.cottageGameDataProxy.CottageID = cottageId;
        AdNetworksManager.GetSingleton().Fetch(AD_TYPE.Incentivized, "shopfreeitem");

        UIPanelManager.Instance.OpenUI("UITarget_plot");

        ProxyManager.cottageGameDataProxy.CheckInfinitedLevelUnlock();
    }
    #endregion

    #region private funcition
    /// <summary>
    /// Syncs the tab toggle, background sprite, battle difficulty, newbie cottage visibility and
    /// label with the stored difficulty. It then pushes the difficulty to every stage and resets
    /// the layout and scroll position.
    /// </summary>
    void ShowDifficulty(bool replay)
    {
        switch (ProxyManager.cottageGameDataProxy.Difficulty)
        {
            case DIFFICULTY_MODE.EASY:
                easy.value = true;
                mapBg.spriteName = "map_bj";
                BattleManager.DifficultyMode = DIFFICULTY_MODE.EASY;
                newBieCottage.SetActive(true);
                LabelDifficulty.text = Utility.GetString(TEXT_DEFINES.ID.UI_text_20);
                LabelDifficulty.color = new Color(0.73725f, 1.0f, 1.0f);
                break;
            case DIFFICULTY_MODE.HARD:
                hard.value = true;
                mapBg.spriteName = "map_bj_hard";
                BattleManager.DifficultyMode = DIFFICULTY_MODE.HARD;
                newBieCottage.SetActive(false);
                LabelDifficulty.text = Utility.GetString(TEXT_DEFINES.ID.UI_text_29);
                LabelDifficulty.color = Color.red;
                break;
        }
        // Every stage receives the new difficulty before the table is repositioned.
        for (int i = 0; i < mStages.Count; i++)
        {
            mStages[i].SetDifficulty(ProxyManager.cottageGameDataProxy.Difficulty);
        }
        mapTable.repositionNow = true;
        ResetPosition();

        // Only user-driven switches replay the open tweens. Start and OnEnable pass false.
        if (!replay)
        {
            return;
        }
        // Starts at index 2, leaving the first two open tweens untouched, and skips tweens tagged
        // "Obtacle".
        for (int i = 2; i < OpenAnims.Count; i++)
        {
            if (OpenAnims[i].CompareTag("Obtacle"))
            {
                continue;
            }
            OpenAnims[i].ResetToBeginning();
            OpenAnims[i].PlayForward();
            OpenAnims[i].ResetToBeginning();
        }
    }

    //屏蔽地块
    public void LockMaps()
    {
        // Disables both mCollider and the BoxCollider of every stage, so no stage reacts to input.
        for (int i = 0; i < mStages.Count; i++)
        {
            mStages[i].mCollider.enabled = false;
            mStages[i].GetComponent<BoxCollider>().enabled = false;
        }
    }
    //开启地块
    public void UnLockMaps(bool all = false)
    {
        for (int i = 0; i < mStages.Count; i++)
        {
            // With all false, only stage 0 is enabled and the loop stops. With all true, every
            // stage is enabled.
            if (!all && i == 0)
            {
                mStages[i].mCollider.enabled = true;
                mStages[i].GetComponent<BoxCollider>().enabled = true;
                break;
            }
            mStages[i].mCollider.enabled = true;
            mStages[i].GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void UnLockMaps(int index)
    {
        // Enables a single stage. An index outside mStages throws.
        mStages[index].mCollider.enabled = true;
        mStages[index].GetComponent<BoxCollider>().enabled = true;
    }

    public void ResetPosition()
    {
        // Removes any running SpringPanel before resetting, so a spring in progress cannot pull
        // the panel away again. The clip offset and position are then zeroed.
        Destroy(scrollView.GetComponent<SpringPanel>());
        scrollView.ResetPosition();
        scrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        scrollView.transform.localPosition = Vector3.zero;
    }

    public bool IsAnyStageOpen()
    {
        // Returns true as soon as any stage reports itself selected. An empty list gives false.
        for (int i = 0; i < mStages.Count; i++)
        {
            if (mStages[i].MIsSelected)
            {
                return true;
            }
        }
        return false;
    }

    public void SetCenter(Transform tran)
    {
        // Scrolls the map so the given transform is centered, using UICenterOnChild.
        centerChild.CenterOn(tran);
    }

    void OnCenter(GameObject o)
    {

    }
    #endregion

    #region test

    public void Test()
    {
        // Plays the unlock animation on stage 0's transform. When the animation ends,
        // UnlockAnimOver still uses the stored unlockcottage id.
        Transform target = mStages[0].transform;
        PlayUnlockAnim(target);
    }

    IEnumerator UnlockCottage()
    {
        int cottageid = ProxyManager.cottageGameDataProxy.CottageID;
        // Cottage ids of 9998 and above skip the whole unlock and centering sequence.
        if (cottageid >= 9998)
        {
            yield break;
        }
        // Returning from a cottage battle or restart resets the return type to TOWN and records
        // NotUnlock. This happens before the cottageid check below.
        if (BattleManager.GetSingleton().BackType == BACK_TYPE.MAP_COTTAGE
            || BattleManager.GetSingleton().BackType == BACK_TYPE.MAP_COTTAGE_RESTART)
        {
            BattleManager.GetSingleton().BackType = BACK_TYPE.TOWN;
            NotUnlock = true;
        }
        int unlockid = ProxyManager.cottageGameDataProxy.unlockcottage;
        // An unlock id of 5001 resets CottageID to FIRST_COTTAGE_ID and suppresses the unlock
        // animation.
        if (unlockid == 5001)
        {
            ProxyManager.cottageGameDataProxy.CottageID = GameDefine.FIRST_COTTAGE_ID;
            unlockid = 0;
        }

        // Stops when no cottage has been played. This check runs after the return type has already
        // been reset.
        if (cottageid <= 0)
        {
            yield break;
        }
        Debug.Log("unlock id is " + unlockid);
        if (unlockid > 0)
        {
            // Splits the id into a stage index and a zero-based cottage index. For example, 2003
            // gives mStages[2].mCottages[2].
            Transform target = mStages[(unlockid / 1000)].mCottages[(unlockid % 1000) - 1].transform;
            unlockCottage.transform.SetParent(target.parent);
            unlockCottage.transform.localScale = Vector3.one;
            unlockCottage.transform.localPosition = target.localPosition;
            unlockCottageAnim.SetNumberSprName(mStages[(unlockid / 1000)].mCottages[(unlockid % 1000) - 1]);
            unlockCottage.gameObject.SetActive(true);
            SetCenter(mStages[(unlockid / 1000)].transform);
            mStages[(unlockid / 1000)].Open(false);
            // Blocks CloseStage until UnlockAnimOver runs.
            UnlockCottageFlag = false;

            unlockCottageAnim.gameObject.SetActive(true);
            unlockCottageAnim.StartTween();
            // Hides the real cottage during the animation. UnlockAnimOver makes it appear again.
            target.gameObject.SetActive(false);
            // Waits until the panel is fully opened and the alpha tween has finished before
            // playing the unlock animation.
            while (State != UIPanelState.Opened || unlockCottageAnim.twAlpha.isActiveAndEnabled)
            {
                yield return 1;
            }
            PlayUnlockAnim(target);
        }
        else
        {
            // Without a pending unlock, centers and opens the stage of the current cottage. For
            // example, 3004 opens mStages[3].
            SetCenter(mStages[(cottageid / 1000)].transform);
            mStages[(cottageid / 1000)].Open(false);
        }
        Debug.LogError("NORROTRO::" + cottageid);
    }

    public void PlayUnlockAnim(Transform target)
    {
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Level_Deblocking", false, false, false, 120f);
        unlockCottage.gameObject.SetActive(true);
        // When the forward play finishes, UnlockAnimOver is called by name on this GameObject.
        ActiveAnimation ani = ActiveAnimation.Play(unlockCottage, AnimationOrTween.Direction.Forward);
        ani.eventReceiver = gameObject;
        ani.callWhenFinished = "UnlockAnimOver";
    }

    public void UnlockAnimOver()
    {
        // Reads unlockcottage again, so the value must still hold the unlocked id when the
        // animation ends.
        int unlockid = ProxyManager.cottageGameDataProxy.unlockcottage;
        mStages[(unlockid / 1000)].mCottages[(unlockid % 1000) - 1].AppearImmediately();
        // Clears the pending unlock so it is not replayed.
        ProxyManager.cottageGameDataProxy.unlockcottage = -1;
        unlockCottage.gameObject.SetActive(false);

        ProxyManager.cottageGameDataProxy.ProcessBattleBackType();
        // Lets CloseStage act again now that the animation is done.
        UnlockCottageFlag = true;
    }

    void StageScaleChange()
    {
        mapTable.repositionNow = true;
    }

    IEnumerator UnlockStage()
    {
        int unlockid = ProxyManager.cottageGameDataProxy.unlockStage;
        // Plays the stage unlock animation, waits for isStageAinmPlaying to clear, resets
        // unlockStage to -1, and selects the stage.
        mStages[(unlockid / 1000)].PlayUnlockAnim();
        while (isStageAinmPlaying)
        {
            yield return 1;
        }
        ProxyManager.cottageGameDataProxy.unlockStage = -1;
        SetStage(mStages[(unlockid / 1000)]);
    }

    /// <summary>
    /// Refreshes every tip in newfunc, whatever tip type the message carries.
    /// </summary>
    void UpdateNewFunc(object tiptype)
    {
        for (int i = 0; i < newfunc.Count; i++)
        {
            newfunc[i].RefreshView();
        }
    }
    #endregion
}
