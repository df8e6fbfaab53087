using UnityEngine;
using UNetPkg;

/// <summary>
/// One daily mission row of UIDailyMission: description, progress and the finished mark.
/// </summary>
public class DailyMissionItem : MonoBehaviour
{
    public UISprite SpriteIcon;
    public UILabel LabelDesc;
    public UILabel LabelProgress;
    public GameObject ObjFinished;

    /// <summary>
    /// The task's Text holds a numeric text id; its text may take the target as {0}.
    /// </summary>
    public void Init(TaskData data)
    {
        TaskTemplate template = ProxyManager.taskProxy.GetTemplateById(data.taskId);
        if (template != null)
        {
            SpriteIcon.spriteName = template.Icon;
            LabelDesc.text = string.Format(Utility.GetString((TEXT_DEFINES.ID)int.Parse(template.Text)), data.taskTargetVal);
        }
        UpdateTask(data);
    }

    public void UpdateTask(TaskData data)
    {
        LabelProgress.text = Mathf.Min(data.taskVal, data.taskTargetVal) + "/" + data.taskTargetVal;
        ObjFinished.SetActive(data.IsFinished());
    }
}
