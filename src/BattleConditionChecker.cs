/*
 * Task ids come in as text through AddTask and are matched by position with the cottage's task
 * array, so the i-th id decides slot i, and ids past the array's end are ignored. CheckCondition
 * reads the hero's battle tallies through IsTaskMet and posts CottageTaskSuccess once if any slot
 * went from 0 to 1. Reset empties the list.
 */
using System.Collections.Generic;
using UNetPkg;

/// <summary>
/// The level's tasks (one star each, ids from the cottage's StarCount): checked when the level is
/// passed against the hero's tallies, each met one marked done in the cottage record.
/// </summary>
public class BattleConditionChecker
{
    private List<int> mTasks = new List<int>();

    public void Reset()
    {
        mTasks.Clear();
    }

    public void AddTask(string task)
    {
        int id;
        // Entries that are not integers after trimming are dropped, so later ids move up into
        // earlier slots.
        if (int.TryParse(task.Trim(), out id))
        {
            mTasks.Add(id);
        }
    }

    public void CheckCondition()
    {
        CottageData cottage = ProxyManager.cottageGameDataProxy.GetCottageData(BattleManager.DifficultyMode);
        if (cottage == null)
        {
            return;
        }
        bool newStar = false;
        for (int i = 0; i < mTasks.Count && i < cottage.task.Length; i++)
        {
            TaskTemplate template = ProxyManager.taskProxy.GetTemplateById(mTasks[i]);
            // Only slots still at 0 are set, so a star earned before does not count as new.
            if (template != null && IsTaskMet(template) && cottage.task[i] == 0)
            {
                cottage.task[i] = 1;
                newStar = true;
            }
        }
        if (newStar)
        {
            MessageDispatcher.PostMessage(RSMessageType.CottageTaskSuccess);
        }
    }

    public bool IsTaskMet(TaskTemplate template)
    {
        Hero hero = OperateManager.GetSingleton().GetHero();
        BattleData data = hero.GetBattleData();
        switch ((Task_SubType)template.SubType)
        {
            case Task_SubType.Cottage:
                return template.Param == 0 || template.Param == ProxyManager.cottageGameDataProxy.CottageID;
            case Task_SubType.HeroSpecify:
                return hero.mData != null && hero.mData.templateid == template.Param;
            case Task_SubType.LessMiss:
                return data.miss <= template.Val;
            case Task_SubType.PerfectCount:
                return data.perfect >= template.Val;
            case Task_SubType.MoreCombo:
                return data.maxCombo >= template.Val;
            case Task_SubType.MaxCoin:
                // Gold and points are compared after whole division by 100: 250 gold meets a Val
                // of 2, while 199 meets only 1.
                return BattleManager.GetSingleton().GoldCountInGame / 100 >= template.Val;
            case Task_SubType.ScoreCount:
                return data.point / 100 >= template.Val;
        }
        return false;
    }
}
