/*
 * Coordinates the new-player tutorial through a single MonoBehaviour instance reached by a static
 * accessor. Two in-memory states, GuideState and GuideFlowState, are reset in Awake and compared
 * against Running. The flow step is read and written on PlayerDataPrefs player data, not on the
 * GuideStep field. Lock methods pass OR-combined EVENT_ID flags to EventLockerManager.Close.
 * Dialog helpers open, fill and close the UINpcTalking panel through UIPanelManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

// 玩家新手指引类
public class PlayerGuideManager : MonoBehaviour
{

    // 全局引用
    private static PlayerGuideManager _instance;
    public GUIDE_STATE GuideState = GUIDE_STATE.None; // 新手教程引导总节点
    public GUIDE_STATE GuideFlowState = GUIDE_STATE.None; // 新手教程流程节点
    public GUIDE_STEP GuideStep;
    public static bool LockScrollView = false;


    // 返回全局对象
    public static PlayerGuideManager GetSingleton()
    {
        // Returns null until some instance's Awake has run; if several instances exist, the last
        // one to wake is returned.
        return _instance;
    }

    // 判断全局对象是否已经启动
    public static bool IsInitialized()
    {
        return (_instance != null);
    }

    // 设置全局引用并重置引导状态
    void Awake()
    {
        _instance = this;
        GuideState = GUIDE_STATE.None;
        GuideFlowState = GUIDE_STATE.None;
    }

    // 设置引导
    public void SetGuideStep(GUIDE_STEP step)
    {
        GuideStep = step;
    }

    // 屏蔽地图上的点击以及按钮
    public void LockEventMap()
    {
        //锁屏
        EventLockerManager.GetSingleton().Close(EVENT_ID.MAP_CLOSE | EVENT_ID.MAP_DARK | EVENT_ID.MAP_DIFFICULTY
            | EVENT_ID.MAP_ARROW_LEFT | EVENT_ID.MAP_ARROW_RIGHT
            | EVENT_ID.MAP_CHAPTER_1 | EVENT_ID.MAP_CHAPTER_3 | EVENT_ID.MAP_CHAPTER_4
            | EVENT_ID.MAP_CHAPTER_5 | EVENT_ID.PLOT_START | EVENT_ID.PLOT_CLOSE | EVENT_ID.PLOT_SLOT_2
            | EVENT_ID.PLOT_SLOT_3 | EVENT_ID.ITEM_CHOOSE_CLOSE | EVENT_ID.ITEM_CHOOSE_COMFIRM | EVENT_ID.ITEM_CHOOSE_DISABLE);
    }

    // 屏蔽所有点击
    public void LockEventAll()
    {
        // The flags are OR-ed into one mask for a single Close call. This set covers chapter 2 and
        // the main menu ids, which LockEventMap leaves out, but not the plot or item-choose ids
        // that LockEventMap includes.
        EventLockerManager.GetSingleton().Close(EVENT_ID.ADD_POWER | EVENT_ID.HERO_SELECT | EVENT_ID.SHOP | EVENT_ID.MUSIC_BANK
           | EVENT_ID.INFINITE_LEVEL | EVENT_ID.ACHIEVEMENT | EVENT_ID.SETTINGS | EVENT_ID.DAILY_REWARD
           | EVENT_ID.MAP_CLOSE | EVENT_ID.MAP_DARK | EVENT_ID.MAP_DIFFICULTY
           | EVENT_ID.MAP_ARROW_LEFT | EVENT_ID.MAP_ARROW_RIGHT
           | EVENT_ID.MAP_CHAPTER_1 | EVENT_ID.MAP_CHAPTER_2 | EVENT_ID.MAP_CHAPTER_3 | EVENT_ID.MAP_CHAPTER_4
           | EVENT_ID.MAP_CHAPTER_5 | EVENT_ID.SOCIAL_APP);

        if (EventLockerManager.GetSingleton().IsOpen(EVENT_ID.MAP_CHAPTER_1))
        {
            Debug.Log("11111111111111111");
        }
        // Logs the locker's Event value as it stands after the Close call.
        Debug.Log("Event:" + EventLockerManager.GetSingleton().Event);
    }

    // 设置玩家状态新手引导流程步骤
    public void SetGuideFlowStep(GUIDE_STEP step)
    {
        // Writes the step onto the player data object, so it is separate from the GuideStep field
        // set by SetGuideStep.
        PlayerDataPrefs.GetSingleton().GetPlayerData().GuideFlowStep = step;
    }

    // 获取玩家状态新手引导流程步骤
    public GUIDE_STEP GetGuideFlowStep()
    {
        return PlayerDataPrefs.GetSingleton().GetPlayerData().GuideFlowStep;
    }

    // 判断是否在新手引导中
    public bool IsGuideRunning()
    {
        return GuideState == GUIDE_STATE.Running;
    }

    // 判断是否在新手引导流程中
    public bool IsGuideFlowRunning()
    {
        return GuideFlowState == GUIDE_STATE.Running;
    }

    // 判断引导流程是否走完
    public bool IsGuideFlowEnd()
    {
        // Depends on the order of GUIDE_STEP values: any step at or past GUIDE_FLOW_END counts as
        // finished.
        return PlayerDataPrefs.GetSingleton().GetPlayerData().GuideFlowStep >= GUIDE_STEP.GUIDE_FLOW_END;
    }

    // 设置新手引导状态
    public void SetGuideState(GUIDE_STATE state)
    {
        GuideState = state;
    }

    // 设置新手引导流程状态
    public void SetGuideFlowState(GUIDE_STATE state)
    {
        GuideFlowState = state;
    }


    // Reset Guide Dialog
    public void ResetDialog()
    {
        UINpcTalking.GetSingleton().CloseArrowHint();

    }


    // Show Guide Dialog
    public void ShowGuideDialog(string str, bool showButon = false)
    {
        // The OpenUI result only decides whether the log line is written; ShowScreen runs either
        // way.
        if (UIPanelManager.Instance.OpenUI("UINpcTalking"))
        {
            Debug.Log("-------------------SHOW_GUIDE:" + str);
        }
        UINpcTalking.GetSingleton().ShowScreen(str, showButon, false);
    }

    /// <summary>
    /// Has to be run with StartCoroutine; the dialog shows only after the given number of seconds
    /// has passed.
    /// </summary>
    public IEnumerator ShowDialog(string str, float duration = 0, bool showButton = false)
    {
        yield return new WaitForSeconds(duration);
        ShowGuideDialog(str, showButton);
    }

    // Set Guide Dialog Text
    public void SetDialogText(string str)
    {
        // Closing the arrow hint first keeps an old hint from staying on screen with the new text.
        ResetDialog();
        UINpcTalking.GetSingleton().SetText(str);
    }
    public void SetDialogTextDirectly(string str)
    {
        Debug.Log("Directly text:" + str);
        // Skips SetText and ResetDialog, so any arrow hint stays, and MarkAsChanged flags the
        // label so the new text is redrawn.
        UINpcTalking.GetSingleton().content.text = str;
        UINpcTalking.GetSingleton().content.MarkAsChanged();
    }

    // Close Guide Dialog
    public void CloseGuideDialog()
    {
        UIPanelManager.Instance.CloseUI("UINpcTalking");
        // The coroutine runs on this MonoBehaviour, so it keeps going after the panel is closed.
        StartCoroutine(UINpcTalking.GetSingleton().ShowTeachPanel(0, DIALOG_TYPE.NONE));
    }

    void Start()
    {

    }

    void Update()
    {
    }
}
