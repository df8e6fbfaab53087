/*
 * Decides which chapters, hard mode and extra cottages become unlocked as the player progresses.
 * The constructor subscribes to two messages. A cottage pass unlocks the next cottage in normal
 * difficulty and then rechecks chapters; a task success rechecks chapters, hard mode, hidden
 * cottages and hard cottages, in that order. Each check takes the unlock templates of one type,
 * skips those already unlocked, and hands a template that passes CheckUnlockCondition to
 * ProcessUnlockSuccess on cottageGameDataProxy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UNetPkg;

public class UnlockGameDataProxy  {

    public UnlockGameDataProxy()
    {
        // Each constructed instance registers its own pair of handlers, so with two instances
        // every check would run twice per message.
        MessageDispatcher.AddObserver(new Action(CheckCottagePass), RSMessageType.CottagePass);
        MessageDispatcher.AddObserver(new Action(CheckNewStarGot), RSMessageType.CottageTaskSuccess);
    }

    void CheckCottagePass()
    {
        //处理普通模式解锁
        if (BattleManager.DifficultyMode == DIFFICULTY_MODE.NORMAL)
        {
            // Other difficulties skip this step and only recheck chapters.
            UnlockNextCottage();
        }
        CheckChapterUnlock();
    }

    void CheckNewStarGot()
    {
        CheckChapterUnlock();
        CheckHardMode();
        CheckHiddenCottage();
        CheckHardCottage();
    }

    public void UnlockNextCottage()
    {
        // Uses the current difficulty, with cottageGameDataProxy.UnlockCottageID as the target.
        ProxyManager.cottageGameDataProxy.UnlockCottage(BattleManager.DifficultyMode, ProxyManager.cottageGameDataProxy.UnlockCottageID);
    }

    public void CheckChapterUnlock()
    {
        List<UNetPkg.UnlockTemplate> unlockChapterList = ProxyManager.unlockTemplateProxy.GetTemplateByUnlockType(UnlockType.Chapter);
        for (int i = 0; i < unlockChapterList.Count; i++)
        {
            // Chapters that are already unlocked are not processed again.
            if (ProxyManager.cottageGameDataProxy.HasChapterUnlock(unlockChapterList[i].Target))
            {
                continue;
            }

            if (CheckUnlockCondition(unlockChapterList[i]))
            {
                ProxyManager.cottageGameDataProxy.ProcessUnlockSuccess(unlockChapterList[i]);
            }
        }
    }

    public void CheckHardMode()
    {
        List<UNetPkg.UnlockTemplate> unlockHardChapterList = ProxyManager.unlockTemplateProxy.GetTemplateByUnlockType(UnlockType.HardMode);
        for (int i = 0; i < unlockHardChapterList.Count; i++)
        {
            // Every HardMode template is tested against the first hard cottage, not against its
            // own target, so once that cottage has data none of them is processed.
            var cottageData = ProxyManager.cottageGameDataProxy.GetCottageData(DIFFICULTY_MODE.HARD, ProxyManager.cottageGameDataProxy.FirstCottageID);
            if (cottageData != null)
            {
                continue;
            }
            if (CheckUnlockCondition(unlockHardChapterList[i]))
            {
                ProxyManager.cottageGameDataProxy.ProcessUnlockSuccess(unlockHardChapterList[i]);
            }
        }
    }

    public void CheckHiddenCottage()
    {
        List<UNetPkg.UnlockTemplate> unlockHiddenCottageList = ProxyManager.unlockTemplateProxy.GetTemplateByUnlockType(UnlockType.HiddenCottage);
        for (int i = 0; i < unlockHiddenCottageList.Count; i++)
        {
            // Hidden cottages are looked up in the current difficulty, while hard cottages below
            // are always looked up in HARD.
            var cottageData = ProxyManager.cottageGameDataProxy.GetCottageData(BattleManager.DifficultyMode, unlockHiddenCottageList[i].Target);
            if (cottageData != null)
            {
                continue;
            }
            if (CheckUnlockCondition(unlockHiddenCottageList[i]))
            {
                ProxyManager.cottageGameDataProxy.ProcessUnlockSuccess(unlockHiddenCottageList[i]);
            }
        }
    }

    public void CheckHardCottage()
    {
        List<UNetPkg.UnlockTemplate> unlockHardCottageList = ProxyManager.unlockTemplateProxy.GetTemplateByUnlockType(UnlockType.HardCottage);
        for (int i = 0; i < unlockHardCottageList.Count; i++)
        {
            var cottageData = ProxyManager.cottageGameDataProxy.GetCottageData(DIFFICULTY_MODE.HARD, unlockHardCottageList[i].Target);
            if (cottageData != null)
            {
                continue;
            }
            if (CheckUnlockCondition(unlockHardCottageList[i]))
            {
                ProxyManager.cottageGameDataProxy.ProcessUnlockSuccess(unlockHardCottageList[i]);
            }
        }
    }

    public bool CheckUnlockCondition(UnlockTemplate template)
    {
        CottageGameDataProxy cottageGameData = ProxyManager.cottageGameDataProxy;

        switch ((UnlockCondition)template.Condition)
        {
            case UnlockCondition.PreCottage:

                var cottageData = cottageGameData.GetCottageData(BattleManager.DifficultyMode, template.Val);

                // The guide cottage counts as passed without any record; any other cottage needs a
                // saved high score above zero in the current difficulty.
                return template.Val == GameDefine.GUIDE_COTTAGE_ID || ((cottageData != null) && (cottageData.highScore > 0));
            case UnlockCondition.StarCurChapter:
                int currChapter = 0;
                //解锁后章的条件
                if (template.Type == (int)UnlockType.Chapter || template.Type == (int)UnlockType.HardMode)
                {
                    currChapter = template.Target;
                }
                else
                {
                    // For cottage targets the chapter is the thousands part, by integer division:
                    // Target 2005 gives chapter 2.
                    currChapter = template.Target/1000;
                }
                return cottageGameData.GetStarCountOfChapter(BattleManager.DifficultyMode, currChapter) >= template.Val;
            case UnlockCondition.StarPreChapter:
                int prevChapter = 0;
                //解锁后章的条件
                if (template.Type == (int)UnlockType.Chapter || template.Type == (int)UnlockType.HardMode)
                {
                    prevChapter = template.Target;
                }
                else
                {
                    prevChapter = (template.Target)/1000;
                }
                // Checks the chapter before the derived one: a Chapter template with Target 3 and
                // Val 10 passes when chapter 2 has at least 10 stars in the current difficulty.
                return cottageGameData.GetStarCountOfChapter(BattleManager.DifficultyMode, prevChapter - 1) >= template.Val;
            default:
                // An unknown condition value never unlocks.
                return false;
        }
    }

}
