/*
 * One row of the achievement list. InitAchivement fills the icon, reward, description and progress
 * from a TaskData and its task template. It then sets the background, marker objects and claim
 * button from the task status. The claim button passes the stored TaskData to the task proxy.
 */
using System;
using UnityEngine;

public class UIAchievementItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel taskname;
    public UILabel taskdesc;
    public UILabel taskprogress;
    public GameObject achive;
    public GameObject open;
    public UIButton getReward;
    public UISprite reward;
    public UILabel rewardVal;
    public UISprite background;

    private TaskData taskdata;

    void Start()
    {
        EventDelegate.Add(getReward.onClick, OnReward);
    }

    void Update() {
        
    }

    public void InitAchivement(TaskData data)
    {
        taskdata = data;

        UNetPkg.TaskTemplate temp = ProxyManager.achivementProxy.GetTemplateById(data.taskId);

        icon.spriteName = temp.Icon;

        // Award is read as id,amount. The part before the first comma is the item id whose icon is
        // shown, and the rest follows an asterisk, so 5,200 shows item 5's icon and *200. Award
        // must contain a comma, or IndexOf returns -1 and Substring throws.
        int commaIndex = temp.Award.IndexOf(",");
        reward.spriteName = ProxyManager.itemProxy.GetTemplateById(Int32.Parse(temp.Award.Substring(0, commaIndex))).Icon;
        rewardVal.text = "*" + temp.Award.Substring(commaIndex + 1);

        // Text holds a numeric text id, which is parsed and cast to TEXT_DEFINES.ID.
        taskdesc.text = Utility.GetString((TEXT_DEFINES.ID)Int32.Parse(temp.Text));
        // Progress shows as taskVal/taskTargetVal only when the target is positive; otherwise the
        // label is blank.
        if (data.taskTargetVal > 0)
            taskprogress.text = data.taskVal + "/" + data.taskTargetVal;
        else
            taskprogress.text = string.Empty;

        name = "1";

        // Only GOT shows the achieve object and enables the claim button. OPEN and ACHIEVE both
        // show the open object, with different backgrounds. Any other status leaves the row as it
        // was.
        switch (data.status)
        {
            case TaskStatus.OPEN:
                background.spriteName = "btn_achievement_02";
                achive.SetActive(false);
                open.SetActive(true);
                getReward.isEnabled = false;
                name = "1";
                break;

            case TaskStatus.GOT:
                background.spriteName = "btn_achievement_01";
                achive.SetActive(true);
                open.SetActive(false);
                getReward.isEnabled = true;
                break;
            case TaskStatus.ACHIEVE:
                background.spriteName = "btn_achievement_03";
                achive.SetActive(false);
                open.SetActive(true);
                getReward.isEnabled = false;
                break;
        }
    }

    void OnReward()
    {
        ProxyManager.taskGameDataProxy.GetReward(taskdata);
    }
}
