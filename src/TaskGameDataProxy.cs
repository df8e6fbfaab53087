using System.Collections.Generic;
using UnityEngine;
using UNetPkg;

/// <summary>
/// Task progress kept in the saved player data: the day's daily missions (tasks, drawn from the
/// day's pool DailyTaskDataList) and the achievements. Game events arrive through TaskDataRefresh.
/// Task table ids tell the kinds apart, as TaskDataProxy counts like and invite tasks:
/// 100001-199999 daily missions, 200001-299999 invite, 300001-399999 like, 400001-499999 share.
/// </summary>
public class TaskGameDataProxy
{
    public const int DAILY_MISSION_COUNT = 3;

    /// <summary>
    /// Friends invited and likes, as the social service last reported them (it posts
    /// GotInviteCount and GotLikeCount).
    /// </summary>
    public int InviteCount;
    public int LikeCount;

    public TaskGameDataProxy()
    {
    }

    /// <summary>
    /// The share task of the task table, or null when it has none.
    /// </summary>
    public TaskTemplate FacebookShareMission
    {
        get
        {
            for (int i = 0; i < ProxyManager.taskProxy.GetDataCount(); i++)
            {
                TaskTemplate template = ProxyManager.taskProxy.GetTemplateByIndex(i);
                if (template.Id > 400000 && template.Id < 500000)
                {
                    return template;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The invite (firstId 200000) or like (300000) tasks, counted to the reported number.
    /// </summary>
    public List<TaskData> GetSocialTasks(int firstId, int count)
    {
        List<TaskData> tasks = new List<TaskData>();
        for (int i = 0; i < ProxyManager.taskProxy.GetDataCount(); i++)
        {
            TaskTemplate template = ProxyManager.taskProxy.GetTemplateByIndex(i);
            if (template.Id > firstId && template.Id < firstId + 100000)
            {
                TaskData data = new TaskData(template);
                data.taskVal = count;
                if (count >= data.taskTargetVal)
                {
                    data.status = TaskStatus.GOT;
                }
                tasks.Add(data);
            }
        }
        return tasks;
    }

    /// <summary>
    /// Deals the day's missions: builds the day's pool when it is empty, then draws
    /// DAILY_MISSION_COUNT unfinished tasks from it (fewer when the pool runs out), and saves.
    /// </summary>
    public void RefreshDailyMission()
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        if (playerData.DailyTaskDataList.Count == 0)
        {
            for (int i = 0; i < ProxyManager.taskProxy.GetDataCount(); i++)
            {
                TaskTemplate template = ProxyManager.taskProxy.GetTemplateByIndex(i);
                if (template.Id > 100000 && template.Id < 200000)
                {
                    playerData.DailyTaskDataList.Add(new TaskData(template));
                }
            }
        }

        playerData.tasks.Clear();
        for (int i = 0; i < DAILY_MISSION_COUNT; i++)
        {
            TaskData data = DrawDailyTask(true);
            if (data == null)
            {
                break;
            }
            playerData.tasks.Add(data);
        }
        Utility.SaveData();
    }

    /// <summary>
    /// Replaces the mission in slot index by another unfinished task of the day's pool that is not
    /// shown (a random one, or the first); the slot stays when there is none.
    /// </summary>
    public void RefreshDailyMissonById(int index, bool random, bool save)
    {
        TaskData data = DrawDailyTask(random);
        if (data == null)
        {
            return;
        }

        PlayerDataPrefs.GetSingleton().GetPlayerData().tasks[index] = data;
        if (save)
        {
            Utility.SaveData();
        }
    }

    /// <summary>
    /// A fresh copy of a pool task that is neither finished today nor shown, or null.
    /// </summary>
    TaskData DrawDailyTask(bool random)
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        List<TaskData> candidates = new List<TaskData>();
        for (int i = 0; i < playerData.DailyTaskDataList.Count; i++)
        {
            TaskData data = playerData.DailyTaskDataList[i];
            if (!data.IsFinished() && FindTask(playerData.tasks, data.taskId) == null)
            {
                candidates.Add(data);
            }
        }

        if (candidates.Count == 0)
        {
            return null;
        }

        TaskData picked = candidates[random ? Random.Range(0, candidates.Count) : 0];
        TaskTemplate template = ProxyManager.taskProxy.GetTemplateById(picked.taskId);
        return template != null ? new TaskData(template) : null;
    }

    static TaskData FindTask(List<TaskData> list, int taskId)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].taskId == taskId)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A game event for the open daily missions and achievements of this kind: val is added, or
    /// with max it replaces the progress when higher (a best score, a longest combo). param picks
    /// the cottage or hero of tasks tied to one (a task's param 0 takes any). A task reaching its
    /// target becomes GOT; a daily mission is then also finished in the day's pool.
    /// </summary>
    public void TaskDataRefresh(Task_SubType subType, int val, bool max = false, int param = 0)
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        for (int i = 0; i < playerData.tasks.Count; i++)
        {
            TaskData data = playerData.tasks[i];
            if (Progress(data, subType, val, max, param))
            {
                FinishInPool(data.taskId);
            }
        }

        bool achieved = false;
        List<TaskData> achievements = GetAchievements();
        for (int i = 0; i < achievements.Count; i++)
        {
            achieved |= Progress(achievements[i], subType, val, max, param);
        }

        if (achieved)
        {
            MessageDispatcher.PostMessage(RSMessageType.AchievementGot);
        }
    }

    static bool Progress(TaskData data, Task_SubType subType, int val, bool max, int param)
    {
        // "At most Val misses" is judged as a level is cleared, on the level's misses (the
        // LessMiss events are the same misses).
        if (!data.IsFinished() && data.subType == (int)Task_SubType.LessMiss && subType == Task_SubType.Cottage)
        {
            if (BattleManager.GetSingleton().MissTimes > data.taskTargetVal)
            {
                return false;
            }
            data.Finish();
            return true;
        }
        if (data.IsFinished() || data.subType != (int)subType || subType == Task_SubType.LessMiss)
        {
            return false;
        }
        if (data.param != 0 && data.param != param)
        {
            return false;
        }

        data.taskVal = max ? Mathf.Max(data.taskVal, val) : data.taskVal + val;
        if (data.taskVal >= data.taskTargetVal)
        {
            data.status = TaskStatus.GOT;
            return true;
        }
        return false;
    }

    void FinishInPool(int taskId)
    {
        TaskData pooled = FindTask(PlayerDataPrefs.GetSingleton().GetPlayerData().DailyTaskDataList, taskId);
        if (pooled != null)
        {
            pooled.Finish();
        }
    }

    /// <summary>
    /// The saved achievements, one per row of the achievement table (rows added later get theirs
    /// here).
    /// </summary>
    public List<TaskData> GetAchievements()
    {
        List<TaskData> achievements = PlayerDataPrefs.GetSingleton().GetPlayerData().achievements;
        for (int i = 0; i < ProxyManager.achivementProxy.GetDataCount(); i++)
        {
            TaskTemplate template = ProxyManager.achivementProxy.GetTemplateByIndex(i);
            if (FindTask(achievements, template.Id) == null)
            {
                achievements.Add(new TaskData(template));
            }
        }
        return achievements;
    }

    /// <summary>
    /// Claims a reached task's award ("id,count" entries, see PlayerDataProxy.GetReward) once: only
    /// a GOT task pays, and it becomes ACHIEVE.
    /// </summary>
    public void GetReward(TaskData data)
    {
        if (data == null || data.status != TaskStatus.GOT)
        {
            return;
        }

        data.status = TaskStatus.ACHIEVE;
        TaskTemplate template = ProxyManager.achivementProxy.GetTemplateById(data.taskId);
        if (template == null)
        {
            template = ProxyManager.taskProxy.GetTemplateById(data.taskId);
        }
        if (template != null)
        {
            ProxyManager.playerDataProxy.GetReward(template.Award);
        }

        Utility.SaveData();
        MessageDispatcher.PostMessage(RSMessageType.AchievementGot);
    }

    /// <summary>
    /// Debug: finishes the open daily missions as if the battle had met them.
    /// </summary>
    public void DebugCheckBattleTask()
    {
        List<TaskData> tasks = PlayerDataPrefs.GetSingleton().GetPlayerData().tasks;
        for (int i = 0; i < tasks.Count; i++)
        {
            if (!tasks[i].IsFinished())
            {
                tasks[i].Finish();
                FinishInPool(tasks[i].taskId);
            }
            Debug.Log("task " + tasks[i].taskId + ": " + tasks[i].taskVal + "/" + tasks[i].taskTargetVal + " " + tasks[i].status);
        }
    }
}
