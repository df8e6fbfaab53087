using System.Collections.Generic;
using UnityEngine;
using UNetPkg;

/// <summary>
/// The player's progress on the cottages (levels) in both difficulties, kept in the save: unlocked
/// chapters, unlocked cottages with their tasks and records; the cottage being played and the
/// difficulty chosen on the map; the pending unlock the map animates.
/// Cottage ids are chapter * 1000 + position (1..6); the guide, endless and event cottages lie
/// outside that range.
/// </summary>
public class CottageGameDataProxy
{
    private int mCottageID = 0;
    private DIFFICULTY_MODE mDifficulty = DIFFICULTY_MODE.EASY;

    /// <summary>
    /// The cottage just unlocked, for the map's unlock animation; -1 when none is pending.
    /// </summary>
    public int unlockcottage = -1;

    /// <summary>
    /// The chapter (as chapter * 1000) just unlocked, for the map's chapter animation; -1 when none.
    /// </summary>
    public int unlockStage = -1;

    public CottageGameDataProxy()
    {
    }

    /// <summary>
    /// The cottage chosen to play.
    /// </summary>
    public int CottageID
    {
        get { return mCottageID; }
        set { mCottageID = value; }
    }

    public int CottageId()
    {
        return mCottageID;
    }

    public DIFFICULTY_MODE Difficulty
    {
        get { return mDifficulty; }
    }

    public int FirstCottageID
    {
        get { return GameDefine.FIRST_COTTAGE_ID; }
    }

    /// <summary>
    /// The cottage after the current one in its chapter, which passing the current one unlocks; 0
    /// after the chapter's last cottage and for the cottages outside the chapters.
    /// </summary>
    public int UnlockCottageID
    {
        get
        {
            if (!IsChapterCottage(mCottageID))
            {
                return 0;
            }
            int position = mCottageID % 1000;
            if (position >= GameDefine.MAX_CHAPTER_COTTAGE)
            {
                return 0;
            }
            return mCottageID + 1;
        }
    }

    public void SwitchDifficulty()
    {
        mDifficulty = mDifficulty == DIFFICULTY_MODE.HARD ? DIFFICULTY_MODE.EASY : DIFFICULTY_MODE.HARD;
        BattleManager.DifficultyMode = mDifficulty;
    }

    public bool IsGuideLevel()
    {
        return mCottageID == GameDefine.GUIDE_COTTAGE_ID;
    }

    #region records
    /// <summary>
    /// The record of the current cottage, null when it is not unlocked.
    /// </summary>
    public CottageData GetCottageData(DIFFICULTY_MODE mode)
    {
        return GetCottageData(mode, mCottageID);
    }

    /// <summary>
    /// The record of a cottage, null when it is not unlocked in that difficulty.
    /// </summary>
    public CottageData GetCottageData(DIFFICULTY_MODE mode, int cottageId)
    {
        return GetCottageList(mode).Find(x => x.cottageID == cottageId);
    }

    public bool HasCottageUnlock(DIFFICULTY_MODE mode, int cottageId)
    {
        return GetCottageData(mode, cottageId) != null;
    }

    /// <summary>
    /// The best score of the current cottage in the battle's difficulty.
    /// </summary>
    public int GetCottageRecord()
    {
        CottageData data = GetCottageData(BattleManager.DifficultyMode);
        return data == null ? 0 : data.highScore;
    }

    /// <summary>
    /// Sets the best score of the current cottage (a record is made for a cottage played without
    /// one, such as the endless level).
    /// </summary>
    public void RefreshCottageRecord(int point)
    {
        CottageData data = GetCottageData(BattleManager.DifficultyMode);
        if (data == null)
        {
            data = new CottageData(mCottageID);
            GetCottageList(BattleManager.DifficultyMode).Add(data);
        }
        data.highScore = point;
    }

    public int GetStarCountOfChapter(DIFFICULTY_MODE mode, int chapter)
    {
        int count = 0;
        List<CottageData> list = GetCottageList(mode);
        for (int i = 0; i < list.Count; i++)
        {
            if (IsChapterCottage(list[i].cottageID) && list[i].cottageID / 1000 == chapter)
            {
                count += list[i].GetStarCount();
            }
        }
        return count;
    }

    /// <summary>
    /// Stars of every chapter cottage in both difficulties.
    /// </summary>
    public int GetStarSumOfGame()
    {
        int count = 0;
        for (int chapter = 1; chapter <= GameDefine.MAX_CHAPTER; chapter++)
        {
            count += GetStarCountOfChapter(DIFFICULTY_MODE.EASY, chapter);
            count += GetStarCountOfChapter(DIFFICULTY_MODE.HARD, chapter);
        }
        return count;
    }

    public int GetInfinteLevelHighestScore()
    {
        int best = 0;
        CottageData easy = GetCottageData(DIFFICULTY_MODE.EASY, GameDefine.INFINITE_COTTAGE_ID);
        CottageData hard = GetCottageData(DIFFICULTY_MODE.HARD, GameDefine.INFINITE_COTTAGE_ID);
        if (easy != null)
        {
            best = easy.highScore;
        }
        if (hard != null && hard.highScore > best)
        {
            best = hard.highScore;
        }
        return best;
    }
    #endregion

    #region level template
    /// <summary>
    /// The task ids of the cottage in the chosen difficulty, comma separated: the template's
    /// StarCount holds "easy ids;hard ids" (one list serves both when there is no ';').
    /// </summary>
    public string RealTask(CottageTemplate template)
    {
        return PickByDifficulty(template.StarCount);
    }

    /// <summary>
    /// The EXPEND_TYPE of entering the cottage: the template's expend holds "type,amount" or
    /// "type,amount;type,amount" for easy;hard.
    /// </summary>
    public int GetExpendType(CottageTemplate template)
    {
        return ParseExpend(template, 0);
    }

    /// <summary>
    /// The amount entering the cottage costs in the chosen difficulty.
    /// </summary>
    public int RealExpend(CottageTemplate template)
    {
        return ParseExpend(template, 1);
    }

    private int ParseExpend(CottageTemplate template, int index)
    {
        string[] parts = PickByDifficulty(template.expend).Split(',');
        int value;
        if (parts.Length > index && int.TryParse(parts[index].Trim(), out value))
        {
            return value;
        }
        return 0;
    }

    private string PickByDifficulty(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        string[] parts = text.Split(';');
        if (mDifficulty == DIFFICULTY_MODE.HARD && parts.Length > 1)
        {
            return parts[1];
        }
        return parts[0];
    }
    #endregion

    #region unlocking
    public bool HasChapterUnlock(int chapter)
    {
        return HasChapterUnlock(BattleManager.DifficultyMode, chapter);
    }

    /// <summary>
    /// Chapter 0 (the guide's) is always open.
    /// </summary>
    public bool HasChapterUnlock(DIFFICULTY_MODE mode, int chapter)
    {
        if (chapter <= 0)
        {
            return true;
        }
        return GetChapterList(mode).Contains(chapter);
    }

    /// <summary>
    /// Unlocks a cottage: its record is made, the map is told to animate it when it is shown in the
    /// chosen difficulty, and the new-cottage badge counts it. An unlocked cottage is left as it is.
    /// </summary>
    public void UnlockCottage(DIFFICULTY_MODE mode, int cottageId)
    {
        if (cottageId <= 0 || HasCottageUnlock(mode, cottageId))
        {
            return;
        }
        GetCottageList(mode).Add(new CottageData(cottageId));

        if (mode == mDifficulty && IsChapterCottage(cottageId))
        {
            unlockcottage = cottageId;
        }
        if (ProxyManager.funcTipsDataProxy != null)
        {
            ProxyManager.funcTipsDataProxy.TipStatusRefresh(FuncTipType.FuncTips_NewCottage, 1, false);
        }
    }

    /// <summary>
    /// Grants what an unlock rule opens: a chapter (with its first cottage), hard mode of a chapter,
    /// a hidden cottage (in the battle's difficulty) or a hard cottage.
    /// </summary>
    public void ProcessUnlockSuccess(UnlockTemplate template)
    {
        switch ((UnlockType)template.Type)
        {
            case UnlockType.Chapter:
                UnlockChapter(DIFFICULTY_MODE.EASY, template.Target);
                break;
            case UnlockType.HardMode:
                UnlockChapter(DIFFICULTY_MODE.HARD, template.Target);
                break;
            case UnlockType.HiddenCottage:
                UnlockCottage(BattleManager.DifficultyMode, template.Target);
                break;
            case UnlockType.HardCottage:
                UnlockCottage(DIFFICULTY_MODE.HARD, template.Target);
                break;
        }
    }

    private void UnlockChapter(DIFFICULTY_MODE mode, int chapter)
    {
        List<int> chapters = GetChapterList(mode);
        if (!chapters.Contains(chapter))
        {
            chapters.Add(chapter);
            if (mode == mDifficulty)
            {
                unlockStage = chapter * 1000;
            }
        }
        UnlockCottage(mode, chapter * 1000 + 1);
    }

    /// <summary>
    /// Moves on to the cottage after the current one, when there is one.
    /// </summary>
    public void NextCottage()
    {
        int next = UnlockCottageID;
        if (next > 0)
        {
            mCottageID = next;
        }
    }

    /// <summary>
    /// After the map's unlock animation: a return that asked for the next cottage opens its brief.
    /// </summary>
    public void ProcessBattleBackType()
    {
        if (!BattleManager.IsInitialized())
        {
            return;
        }
        if (BattleManager.GetSingleton().BackType == BACK_TYPE.MAP_COTTAGE_NEXT)
        {
            BattleManager.GetSingleton().BackType = BACK_TYPE.TOWN;
            NextCottage();
            if (UIMap.IsInitialized())
            {
                UIMap.GetSingleton().PopupCottage(0.5f, mCottageID);
            }
        }
    }

    /// <summary>
    /// Once the endless level is unlocked, its badge is raised a single time (remembered in the
    /// prefs).
    /// </summary>
    public void CheckInfinitedLevelUnlock()
    {
        if (PlayerPrefs.GetInt(GameDefine.POPUPED_INFINITE_LEVEL_UNLOCKER, 0) != 0)
        {
            return;
        }
        if (!HasCottageUnlock(DIFFICULTY_MODE.EASY, GameDefine.INFINITE_COTTAGE_ID)
            && !HasCottageUnlock(DIFFICULTY_MODE.HARD, GameDefine.INFINITE_COTTAGE_ID))
        {
            return;
        }
        PlayerPrefs.SetInt(GameDefine.POPUPED_INFINITE_LEVEL_UNLOCKER, 1);
        ProxyManager.funcTipsDataProxy.TipStatusRefresh(FuncTipType.FuncTips_InfiniteLevel, 1, true);
    }

    /// <summary>
    /// The event cottage: while its time runs it is playable (unlocked); once over, its town
    /// building closes.
    /// </summary>
    public void CheckSpecialCottage()
    {
        PlayerDataProxy player = ProxyManager.playerDataProxy;
        if (player == null || player.SpecialCottageId <= 0)
        {
            return;
        }
        if (player.SpecialCottageRemainingTime > 0)
        {
            UnlockCottage(DIFFICULTY_MODE.EASY, player.SpecialCottageId);
        }
        else
        {
            BuildingManager.GetSingleton().GetBuildingByType(TownElementType.EventLatestActivity).CloseBuilding();
        }
    }

    /// <summary>
    /// Brings old saves up to the shipped levels: a passed cottage whose next one exists in the
    /// table but is still locked gets it unlocked, as passing it does now (easy mode; hard cottages
    /// open by their own rules).
    /// </summary>
    public void UpdateCheckNewVersion()
    {
        List<CottageData> list = new List<CottageData>(GetCottageList(DIFFICULTY_MODE.EASY));
        for (int i = 0; i < list.Count; i++)
        {
            int id = list[i].cottageID;
            if (list[i].highScore <= 0 || !IsChapterCottage(id) || id % 1000 >= GameDefine.MAX_CHAPTER_COTTAGE)
            {
                continue;
            }
            int next = id + 1;
            if (!HasCottageUnlock(DIFFICULTY_MODE.EASY, next) && ProxyManager.cottageDataProxy.GetTemplateById(next) != null)
            {
                UnlockCottage(DIFFICULTY_MODE.EASY, next);
            }
        }
    }
    #endregion

    private static bool IsChapterCottage(int cottageId)
    {
        int chapter = cottageId / 1000;
        int position = cottageId % 1000;
        return chapter >= 1 && chapter <= GameDefine.MAX_CHAPTER && position >= 1 && position <= GameDefine.MAX_CHAPTER_COTTAGE;
    }

    private List<CottageData> GetCottageList(DIFFICULTY_MODE mode)
    {
        PlayerData data = PlayerDataPrefs.GetSingleton().GetPlayerData();
        return mode == DIFFICULTY_MODE.HARD ? data.CottageDataHard : data.CottageDataEasy;
    }

    private List<int> GetChapterList(DIFFICULTY_MODE mode)
    {
        PlayerData data = PlayerDataPrefs.GetSingleton().GetPlayerData();
        return mode == DIFFICULTY_MODE.HARD ? data.UnlockChapterHard : data.UnlockChapterEasy;
    }
}
