using System;
using UNetPkg;

/// <summary>
/// Saved progress of one task (daily mission, achievement or social task): taskVal counts toward
/// taskTargetVal; subType and param say which game events count (see TaskGameDataProxy).
/// </summary>
[Serializable]
public class TaskData
{
    public int taskId;
    public int subType;
    public int param;
    public int taskVal;
    public int taskTargetVal;
    public TaskStatus status = TaskStatus.OPEN;

    public TaskData()
    {
    }

    public TaskData(TaskTemplate template)
    {
        taskId = template.Id;
        subType = template.SubType;
        param = template.Param;
        taskTargetVal = template.Val;
    }

    public bool IsFinished()
    {
        return status != TaskStatus.OPEN;
    }

    /// <summary>
    /// Reaches the target at once; a task already finished or claimed keeps its status.
    /// </summary>
    public void Finish()
    {
        taskVal = Math.Max(taskVal, taskTargetVal);
        if (status == TaskStatus.OPEN)
        {
            status = TaskStatus.GOT;
        }
    }
}
