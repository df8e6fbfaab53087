/*
 * Pause menu for a battle. Resume hides the buttons and runs a countdown, and the countdown's end
 * closes the panel and resumes the battle. Restart and Quit close the panel and leave through
 * BattleManager with a back type.
 */
using UnityEngine;

/// <summary>
/// The battle's pause panel: resume (after a 3-2-1 countdown), restart the level, or leave to the
/// map.
/// </summary>
public class UIPause : UIPanelBase
{
    public const string UIName = "UIPause";

    public UIButton ButtonResume;
    public UIButton ButtonRestart;
    public UIButton ButtonQuit;
    public GameObject MainPanel;
    public CountDown CountDownObj;

    public override string GetUIName()
    {
        return UIName;
    }

    /// <summary>
    /// Not a main panel, so GetCurMainUIName passes over it.
    /// </summary>
    public override bool IsMainUI
    {
        get { return false; }
    }

    new void Awake()
    {
        base.Awake();
        EventDelegate.Add(ButtonResume.onClick, OnClickResume);
        EventDelegate.Add(ButtonRestart.onClick, OnClickRestart);
        EventDelegate.Add(ButtonQuit.onClick, OnClickQuit);
        CountDownObj.SetCallBackDelegate(CallBackCountDownBegin, CallBackCountDownEnd);
    }

    void OnDestroy()
    {
        // This is the base method, which takes the panel off UIPanelManager's lists.
        Destroy();
    }

    void OnEnable()
    {
        // The countdown's begin callback hides the buttons; each reopen shows them again.
        MainPanel.SetActive(true);
    }

    void Update()
    {
        // The countdown is ticked from here, and Update runs only while the panel is active.
        CountDownObj.UpdateCountDown();
    }

    private void OnClickResume()
    {
        CountDownObj.PlayCountDown();
    }

    public void CallBackCountDownBegin()
    {
        MainPanel.SetActive(false);
    }

    public void CallBackCountDownEnd()
    {
        UIPanelManager.Instance.CloseUI(UIName);
        BattleManager.GetSingleton().ResumeBattle();
    }

    private void OnClickRestart()
    {
        UIPanelManager.Instance.CloseUI(UIName);
        Time.timeScale = 1;
        BattleManager.GetSingleton().SetBackType(BACK_TYPE.MAP_COTTAGE_RESTART);
        BattleManager.GetSingleton().QuitGame();
    }

    private void OnClickQuit()
    {
        UIPanelManager.Instance.CloseUI(UIName);
        // Time scale goes back to 1 before QuitGame; Restart and Quit differ only in the back type
        // they pass.
        Time.timeScale = 1;
        BattleManager.GetSingleton().SetBackType(BACK_TYPE.MAP_COTTAGE);
        BattleManager.GetSingleton().QuitGame();
    }
}
