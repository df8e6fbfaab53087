/*
 * Achievement list dialog that keeps one UIAchievementItem row per achievement from the task proxy
 * and shows the player's gold. Start creates the row list, wires the cancel button, draws once,
 * subscribes Refresh to AchievementGot and subscribes UpdateCost to GoldOrMoneyChange. OnDestroy
 * removes both observers.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAchievement : UIDialogBase {
    public const string UIName = "UIAchievement";
    public override string GetUIName()
    {
        return UIAchievement.UIName;
    }

    public UIButton confirm;
    public UIButton cancel;
    
    public GameObject obj;
    public UIGrid grid;
    public UIScrollView scrollView;

    public UILabel uigold;

    /// <summary>
    /// Stays null until Start runs, so a Refresh from an OnEnable before Start only updates the
    /// gold label.
    /// </summary>
    List<UIAchievementItem> achievements; 

	void Start () {
        achievements = new List<UIAchievementItem>();
        EventDelegate.Add(cancel.onClick, OnCancel);
        Refresh();

        MessageDispatcher.AddObserver(Refresh, RSMessageType.AchievementGot);
        MessageDispatcher.AddObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
    }

    public void UpdateCost()
    {
        uigold.text = ProxyManager.playerDataProxy.mPlayer.gold.ToString();
    }

    void OnDestroy()
    {
        MessageDispatcher.RemoveObserver(Refresh, RSMessageType.AchievementGot);
        MessageDispatcher.RemoveObserver(UpdateCost, RSMessageType.GoldOrMoneyChange);
    }

    void OnCancel()
    {
        UIPanelManager.Instance.CloseUI(this.GetUIName());
    }

    void OnEnable()
    {
        Refresh();
        
    }

    /// <summary>
    /// Redraws the gold label and one row per achievement (the rows are made from Start on).
    /// </summary>
    void Refresh()
    {
        UpdateCost();
        if (achievements == null)
        {
            return;
        }
        List<TaskData> data = ProxyManager.taskGameDataProxy.GetAchievements();
        for (int i = 0; i < data.Count; i++)
        {
            // Rows are reused by index, and a new row is cloned only when the index reaches the
            // current row count. Rows left over from a longer earlier list are not touched.
            if (i == achievements.Count)
            {
                achievements.Add(GenerateObj().GetComponent<UIAchievementItem>());
            }
            achievements[i].InitAchivement(data[i]);
        }
    }

    GameObject GenerateObj()
    {
        // The clone is placed under the grid at zero local position and unit scale, then activated
        // before it is returned.
        GameObject achive = GameObject.Instantiate(obj);
        achive.transform.parent = grid.transform;
        achive.transform.localPosition = Vector3.zero;
        achive.transform.localScale = Vector3.one;
        achive.SetActive(true);

        return achive;
    }
}
