/*
 * Runs one level's battle from loading to settlement as a scene-wide singleton. LoadBattleCottage
 * reads the level template, beats, scene, win conditions and monsters. StartBattle and
 * SetBattleState then move the battle from Ready into a playing phase such as Normal, TD, Infinite
 * or Festival, and EndBattle or GameOver closes it. CottageBattleState is the level's stage type
 * from its template, while mState is the current phase; mStageState remembers the playing phase so
 * Resume can restore it after Suspend. A win goes through HeroLeaveScreen, whose tween callback
 * opens OpenGameResult(true), while a loss calls OpenGameResult(false) directly; gold and score
 * are kept in hundredths and divided by 100 when paid out or recorded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. A later instance's Awake replaces an earlier one, and
    /// after destruction GetSingleton returns null, which is what IsInitialized reports.
    /// </summary>
    private static BattleManager _instance;
    /// <summary>
    /// Current battle phase. SetBattleState writes it, Suspend overwrites it with Pause, and Resume
    /// copies mStageState back into it.
    /// </summary>
    private BattleState mState;
    /// <summary>
    /// Last playing phase (Normal through Festival) that SetBattleState entered. Resume restores
    /// it, so a Resume before any playing phase restores the enum's default value.
    /// </summary>
    private BattleState mStageState;
    private BattleMode mMode;
    public static DIFFICULTY_MODE DifficultyMode;

    public bool LastOneHitSuccess = false;
    public bool LastOneHitFailed = false;
    /// <summary>
    /// Gold earned this level, in hundredths. LoadBattleCottage zeroes it, ProcessCottageItem and
    /// the VIP bonus scale it, and OpenGameResult divides it by 100 for the wallet and the coin
    /// tasks.
    /// </summary>
    public int GoldCountInGame = 0;
    public bool PlayBeatPointFlag = true; //播放speci point标题，标记位

    /// <summary>
    /// Created in Awake, so it exists before LoadBattleCondition fills it and before EndBattle or
    /// OpenGameResult reset or check it.
    /// </summary>
    private BattleConditionChecker mBattleConditionChecker = null;
    
    public int PowerNeed;
    public bool ContinueFlag = true;
    public int ReviveTimes;
    static public int NonRwardAdWatchCount = 1;
    public BACK_TYPE BackType;
    /// <summary>
    /// Static, so it counts EndBattle calls across battles and scene reloads; nothing in this class
    /// resets it.
    /// </summary>
    public static int PlayCottageTimes = 0;

    /// <summary>
    /// The Perfect, Good and Miss counters are zeroed per level in LoadBattleCottage and feed
    /// GetCheckAttackLevel for the guide-level report in EndBattle.
    /// </summary>
    public int PerfectTimes = 0;    //出拳统计 perfect
    public int GoodTimes = 0;   //good
    public int MissTimes = 0;   //miss
    public int RecordGoodPoints = 0; //记录good转换为perfect对应的加分
    public int RecordTimeNeed = 0;  //过关时间
    public int RecordTime = 0;  //记录游戏时间，用于小游戏统计
    /// <summary>
    /// In Infinite mode OnRevive allows a revive only while this is below 1, giving one revive per
    /// level, because LoadBattleCottage resets it to 0.
    /// </summary>
    public int ReviveCount = 0; //复活次数
    /// <summary>
    /// FailedCount, SuccessCount and InfiniteSuccessCount are raised in OpenGameResult and are not
    /// reset by LoadBattleCottage, so they add up across levels for the life of this instance.
    /// </summary>
    public int FailedCount = 0; //失败场次数
    public int SuccessCount = 0;    //胜利场次数
    public int InfiniteSuccessCount = 0;    //无限模式胜利场次数
    public bool InfiniteCottageEnd = false; //无限模式结束

    /// <summary>
    /// While true, CheckAttackResult returns before sending anything, so perfect, good, miss and
    /// combo reactions are all suppressed, including the combo path of AddCombo.
    /// </summary>
    public bool HidePopText = false; //无限模式会设置当前hero不可击破，所以需要一个户关闭弹出文字的操作

    //标识英雄复活
    public bool ReviveHero;
    /// <summary>
    /// Result shown by the settlement. OpenGameResult sets it, and forces it to true in Infinite
    /// mode whatever isWin was.
    /// </summary>
    public bool GameResult;
    /// <summary>
    /// Set to true when a win's whole-point score strictly beats the stored record; no code in this
    /// class sets it back to false.
    /// </summary>
    public bool NewRecord;  //新记录
    public static int ttt ;
    public static bool DisableInterstitial;


    public static bool IsInitialized()
    {
        return _instance != null;
    }

    public static BattleManager GetSingleton()
    {
        return _instance;
    }


    /// <summary>
    /// The condition checker is built here rather than per level; LoadBattleCondition resets and
    /// refills it for each level.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        mBattleConditionChecker = new BattleConditionChecker();
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// Perfect and Good also trigger the TD partner action, Miss and Combo only message the hero,
    /// and any other PopType value does nothing.
    /// </summary>
    public void CheckAttackResult(PopType type)
    {
        if (HidePopText)
        {
            return;
        }

        Hero actor = OperateManager.GetSingleton().GetHero();
        switch (type)
        {
            case PopType.Perfect:
                actor.SendMessage(ActorMsg.ActorMsg_PerfectGet);
                TDActorManager.GetSingleton().PlayTDPartnerAction(true);
                break;
            case PopType.Good:
                actor.SendMessage(ActorMsg.ActorMsg_GoodGet);
                TDActorManager.GetSingleton().PlayTDPartnerAction(true);
                break;
            case PopType.Miss:
                actor.SendMessage(ActorMsg.ActorMsg_MissGet);
                break;
            case PopType.Combo:
                actor.SendMessage(ActorMsg.ActorMsg_Combo);
                break;
        }
    }

    public void SetBackType(BACK_TYPE type)
    {
        BackType = type;
    }

    /// <summary>
    /// Integer division keeps only the thousands part of the cottage ID, so an ID of 3012 gives 3,
    /// which is then cast to SCENE_TYPE.
    /// </summary>
    public SCENE_TYPE GetSceneType()
    {
        //切换到小镇时调用，需要判断当前是否是小游戏关卡
        return (SCENE_TYPE)(ProxyManager.cottageGameDataProxy.CottageID / 1000);
    }

    public int HurtHpNeed()
    {
        return 1;
    }

    /// <summary>
    /// Acts only outside the Boss stage, when BeatManager reports the last monster and EnemyManager
    /// counts zero enemies. The sound plays whatever hp is, except on guide levels.
    /// </summary>
    public void CheckLastOneMonster(int hp)
    {
        if (GetSingleton().CottageBattleState != BattleState.Boss)
        {
            if (BeatManager.GetSingleton().IsLastOneMonster() == true)
            {
                if (EnemyManager.GetSingleton().GetEnemyCount() == 0)
                {
                    if (!ProxyManager.cottageGameDataProxy.IsGuideLevel())
                    {
                        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/Disappointment", false);
                    }
                    // Only a hero with hp left marks the final hit as failed; one with none is dead.
                    if (hp > 0)
                    {
                        Hero actor = OperateManager.GetSingleton().GetHero();
                        actor.SetState(EnumActorState.LastOneHitEnd);
                        GetSingleton().LastOneHitFailed = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Guide levels hold off the last-monster check until section index 3, and other levels always
    /// allow it. GuideEnd uses a strict &gt; 3, so at section 3 the check is allowed while GuideEnd
    /// still returns false.
    /// </summary>
    public bool IsAllowCheckLastOneMonster()
    {
        if (ProxyManager.cottageGameDataProxy.IsGuideLevel() && BeatManager.GetSingleton().SectionIndex < 3)
        {
            return false;
        }
        return true;
    }

    public bool GuideEnd()
    {
        if (BeatManager.GetSingleton().SectionIndex > 3)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The combo goes through CheckAttackResult first, so HidePopText silences it too. The hero's
    /// combo count is read afterwards, and the animation appears from 5 up: 4 shows nothing, 5
    /// shows it.
    /// </summary>
    public void AddCombo()
    {
        CheckAttackResult(PopType.Combo);
        Hero mainHero = OperateManager.GetSingleton().GetHero();
        if (mainHero.GetBattleData().combo >= 5)
        {
            UIBattleMain.GetSingleton().ShowComboAnimation(mainHero.GetBattleData().combo);
        }
    }

    /// <summary>
    /// The combo animation is hidden on every clear, whatever the current count.
    /// </summary>
    public void ClearCombo()
    {
        Hero mainHero = OperateManager.GetSingleton().GetHero();
        mainHero.SendMessage(ActorMsg.ActorMsg_ComboClear);
        UIBattleMain.GetSingleton().HideComboAnimation();
    }

    /// <summary>
    /// Camera setup depends on the stage type. TD pins the camera at the main TD actor's offset,
    /// and Jump slides the hero in using the normal or purple duration constant depending on
    /// whether its star is below PURPLE. Every stage type then enters Ready.
    /// </summary>
    public void StartBattle()
    {
        CameraManager.GetSingleton().Start();
        if (CottageBattleState == BattleState.TD)
        {
            Vector2 camerPos = TDActorManager.GetSingleton().GetMainTDActor().Offset;
            CameraManager.GetSingleton().SetCameraFixedPosition(camerPos.x, camerPos.y, 0);
        }
        if (CottageBattleState == BattleState.Jump)
        {
            Hero mainHero = OperateManager.GetSingleton().GetHero();
            // A hero without data skips the move-in but still reaches Ready.
            if (mainHero.mData != null)
            {
                if (mainHero.GetStar() < STAR.PURPLE)
                {
                    mainHero.MoveInScreen(GameDefine.DURATION_NORMAL_HERO);
                }
                else
                {
                    mainHero.MoveInScreen(GameDefine.DURATION_PURPLE_HERO);
                }
            }
        }
        SetBattleState(BattleState.Ready);
    }

    /// <summary>
    /// A win means the relevant actor still has hp above 0: the main TD actor in TD stages, the
    /// hero otherwise. Hp of exactly 0 counts as a loss.
    /// </summary>
    public bool GetGameResult()
    {
        if (CottageBattleState == BattleState.TD)
        {
            return TDActorManager.GetSingleton().GetMainTDActor().mActorInfor.mHp > 0;
        }
        else
        {
            return OperateManager.GetSingleton().GetHero().mActorInfor.mHp > 0;
        }
    }

    /// <summary>
    /// Freezes or thaws the camera, music, monster and hero animation and monster tweens, and flips
    /// the Pause flag. Unlike PauseBattle and ResumeBattle, it leaves Time.timeScale and mState as
    /// they are.
    /// </summary>
    public void SetGamePause(bool pause)
    {
        if (pause)
        {
            GetSingleton().Pause = pause;
            CameraManager.GetSingleton().PauseCameraMove();
            FMODAudioPlayer.SharedInstance().PauseBackgroundMusic();
            EnemyManager.GetSingleton().PauseMonsterAnimation();
            OperateManager.GetSingleton().GetHero().PauseAnimation();
            EnemyManager.GetSingleton().SetiTweenPause(pause);
            EnemyManager.GetSingleton().PauseMonsterAnimation();
        }
        else
        {
            GetSingleton().Pause = pause;
            CameraManager.GetSingleton().ResumeCameraMove();
            OperateManager.GetSingleton().GetHero().ResumeAnimation();
            EnemyManager.GetSingleton().ResumeMonsterAnimation();
            FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();
            EnemyManager.GetSingleton().SetiTweenPause(pause);

        }

    }

    /// <summary>
    /// Suspend and Resume only swap mState; audio, time scale and TD actors are handled by
    /// PauseBattle and ResumeBattle, which call them.
    /// </summary>
    public void Suspend()
    {
        mState = BattleState.Pause;
    }

    public void Resume()
    {
        mState = mStageState;
    }

    /// <summary>
    /// The monster-update stop, flag reset, play counter, ad fetches and capture hide run on every
    /// call. If the fail settlement is already open the method stops there, so the End state,
    /// analytics and result dispatch run only when it is not.
    /// </summary>
    public void EndBattle()
    {
        EnemyManager.GetSingleton().StopMonsterUpdate();
        LastOneHitFailed = false;
        PlayCottageTimes++;
        
        //无限模式的意义在于提高广告播放率
        AdNetworksManager.GetSingleton().Fetch(AD_TYPE.Incentivized, "rotarytable");
        
        AdNetworksManager.GetSingleton().Fetch(AD_TYPE.Interstitial, null);
        UIBattleMain.GetSingleton().HideCapture();

        if (UIPanelManager.Instance.IsUIOpened("UISettlement_fail"))
        {
            return;
        }
        
        // The hero falls back to its first default-layer animation before the End state is set.
        Hero hero = OperateManager.GetSingleton().GetHero();
        hero.mAnimation.SetDefaultAnimation(hero.mAnimation.DefaultLayerAnim[0], true);
        
        GetSingleton().SetBattleState(BattleState.End);
        
        ScenseManager.GetSingleton().StartDistanceCount(false);
        
        // The result is read after the End state is set; it depends only on hp, so the state
        // change does not affect it.
        bool gameResult = GetGameResult();
        
        CameraManager.GetSingleton().PauseCameraMove();
        
        ClearCottageEnvrionment();

        GameAnalyticsManager.GetSingleton().OnCottage(ProxyManager.cottageGameDataProxy.CottageID, "KillMonsterAmount", EnemyManager.GetSingleton().KilledMonsterCount.ToString());
        if (CottageBattleState == BattleState.Infinite)
        {
            GameAnalyticsManager.GetSingleton().OnPlayGameInfiniteLevelTimes("KillMonsterAmount", GetKillMonsterLevel());
        }
        //引导关卡上报过关数据
        if (ProxyManager.cottageGameDataProxy.CottageID == GameDefine.GUIDE_COTTAGE_ID)
        {
            GameAnalyticsManager.GetSingleton().OnGuideCottage("Result", GetCheckAttackLevel(), "Perfect", PerfectTimes.ToString(),
                "Good", GoodTimes.ToString(), "Miss", MissTimes.ToString());
            GameAnalyticsManager.GetSingleton().OnGuideCottage("Process", "StepComplete");
        }

        // A win does not open the settlement here: HeroLeaveScreen tweens the hero off screen, and
        // its completion callback calls OpenGameResult(true). A loss opens the result at once and
        // then resets the win conditions.
        if (gameResult)
        {
            //过关时上报打点信息
            
            AnalyticsManager.GetSingleton().FinishedLevel(ProxyManager.cottageGameDataProxy.CottageID.ToString());
            if (GetSingleton().CottageBattleState == BattleState.Normal)
            {
                GameAnalyticsManager.GetSingleton().OnPlayGameTimes("Result", "Success");
                GameAnalyticsManager.GetSingleton().OnCottage(ProxyManager.cottageGameDataProxy.CottageID, "Result", "Success");
            }

            {
                // Refreshes the cottage-clear task with this cottage ID and the hero-specific task
                // with the hero's template ID, so hero.mData must be set on a win.
                ProxyManager.taskGameDataProxy.TaskDataRefresh(Task_SubType.Cottage, 1, true, ProxyManager.cottageGameDataProxy.CottageID);
                ProxyManager.taskGameDataProxy.TaskDataRefresh(Task_SubType.HeroSpecify, 1, false, hero.mData.templateid);
            }
            HeroLeaveScreen();
        }
        else
        {
            AnalyticsManager.GetSingleton().FailedLevel(ProxyManager.cottageGameDataProxy.CottageID.ToString());
            OpenGameResult(false);
            //重置过关条件
            mBattleConditionChecker.Reset();
            GameAnalyticsManager.GetSingleton().OnCottage(ProxyManager.cottageGameDataProxy.CottageID, "Result", "Failed");

        }

        //全部清除掉出筹剧情道具数据
        EnemyManager.GetSingleton().ClearMonsterData();
        // Monster data is cleared and scene effects stop for both outcomes; on a win this happens
        // while the hero's exit tween is still running.
        EffectManager.GetSingleton().StopScenseEffect();
    }

    /// <summary>
    /// Applies each equipped cottage item in list order, so two boosts of the same kind compound.
    /// Gold and point boosts work in whole hundreds: the value is integer-divided by 100, which
    /// drops the remainder, raised by multiple percent, rounded half away from zero and scaled
    /// back. Example: 1250 with multiple 20 gives 12, then 12 + 2.4 = 14.4, rounded to 14, stored
    /// as 1400.
    /// </summary>
    public void ProcessCottageItem()
    {
        float addRatio = 0;
        //处理装备效果
        float itemPlus = 0;
        float result = 0;
        for (int j = 0; j < ProxyManager.bagDataProxy.CottageItem.Count; j++)
        {
            UNetPkg.ItemTemplate itemTemplate = ProxyManager.bagDataProxy.CottageItem[j];
            switch ((BagiItemType)itemTemplate.effect)
            {
                case BagiItemType.GoldAdd:
                    {
                        Debug.Log("gold add");
                        itemPlus = GoldCountInGame / 100;
                        addRatio = itemTemplate.multiple;
                        result = itemPlus + itemPlus * addRatio / 100;
                        itemPlus = (float)Math.Round(result, MidpointRounding.AwayFromZero);
                        GoldCountInGame = (int)(itemPlus * 100);
                        Debug.Log("gold");
                        
                    }
                    break;
                case BagiItemType.PointAdd:
                    {
                        // Same arithmetic on the hero's battle point. For example, point 999 with
                        // multiple 50 gives 9, then 9 + 4.5 = 13.5, rounded to 14, stored as 1400.
                        itemPlus = (OperateManager.GetSingleton().GetHero().GetBattleData().point / 100);
                        addRatio = itemTemplate.multiple;
                        result = itemPlus + itemPlus * addRatio / 100;
                        itemPlus = (float)Math.Round(result, MidpointRounding.AwayFromZero);
                        OperateManager.GetSingleton().GetHero().GetBattleData().point = (int)(itemPlus * 100);
                        
                    }
                    break;
                case BagiItemType.Good2Perfect:
                    {

                        // Moves up to multiple goods into perfects. With 3 goods and multiple 5,
                        // perfect gains 3, good becomes 0, and 3 is reported to the PerfectCount
                        // task.
                        int addCount = itemTemplate.multiple;
                        BattleData battleData = OperateManager.GetSingleton().GetHero().GetBattleData();
                        int convertedCount = 0;
                        //原来有good个，现在要把good处理掉
                        if (battleData.good >= addCount)
                        {
                            battleData.good -= addCount;
                            battleData.perfect += addCount;
                            convertedCount = addCount;
                        }
                        else
                        {
                            battleData.perfect += battleData.good;
                            convertedCount = battleData.good;
                            battleData.good = 0;
                        }
                        // RecordGoodPoints is added once per such item, whatever convertedCount
                        // turned out to be.
                        OperateManager.GetSingleton().GetHero().GetBattleData().point += RecordGoodPoints;

                        ProxyManager.taskGameDataProxy.TaskDataRefresh(Task_SubType.PerfectCount, convertedCount, false, 0);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Picks the largest counter, and ties go to Perfect, then Good. Example: Perfect 3, Good 5,
    /// Miss 5 gives level 5, which does not match Perfect but matches Good, so the result is
    /// "Good".
    /// </summary>
    public string GetCheckAttackLevel()
    {
        int level = PerfectTimes;
        if (GoodTimes > level)
        {
            level = GoodTimes;
        }
        if (MissTimes > level)
        {
            level = MissTimes;
        }
        if (level == PerfectTimes)
        {
            return "Perfect";
        }
        if (level == GoodTimes)
        {
            return "Good";
        }
        return "Miss";
    }

    /// <summary>
    /// Upper bounds are inclusive: 10 kills fall in the first bucket, 11 in the second, 500 in the
    /// 200–500 bucket, and 501 in the last.
    /// </summary>
    public string GetKillMonsterLevel()
    {
        int killedCount = EnemyManager.GetSingleton().KilledMonsterCount;
        if (killedCount <= 10)
        {
            return "10只以下";
        }
        else if (killedCount > 10 && killedCount <= 20)
        {
            return "10-20只之间";
        }
        else if (killedCount > 20 && killedCount <= 50)
        {
            return "20-50只之间";
        }
        else if (killedCount > 50 && killedCount <= 100)
        {
            return "50-100只之间";
        }
        else if (killedCount > 100 && killedCount <= 200)
        {
            return "100-200只之间";
        }
        else if (killedCount > 200 && killedCount <= 500)
        {
            return "200-500只之间";
        }
        return "500只以上";
    }

    /// <summary>
    /// Only posts PopHide; listeners of that message do the actual clearing.
    /// </summary>
    public void ClearCottageEnvrionment()
    {
        MessageDispatcher.PostMessage(RSMessageType.PopHide);
    }

    /// <summary>
    /// CloseClapperBoard runs first and sets Interrupt, so a ShowClapperBoard coroutine still in
    /// its ready wait never opens the board after the player leaves.
    /// </summary>
    public void QuitGame()
    {
        CloseClapperBoard();
        PopCenter.GetSingleton().Clear();
        EnemyManager.GetSingleton().ResetQTEJumpUp();
        EffectManager.GetSingleton().StopScenseEffect();
        EnemyManager.GetSingleton().PauseMonsterState();
        ScenseManager.GetSingleton().BackToHomeTown();
        GetSingleton().ClearCottageEnvrionment();
    }

    /// <summary>
    /// Guide levels take an early path. The first completion sets one-time guide flags, saves guide
    /// data, finishes the first task and sets the back type for the next guided level; later
    /// completions return to the map. Both then post CottagePass and go home without rewards,
    /// analytics or a settlement panel.
    /// </summary>
    public void OpenGameResult(bool isWin)
    {
        //打点 ！！！引导关卡在分支剧情中的打点放到引导管理器中
        if (ProxyManager.cottageGameDataProxy.IsGuideLevel())
        {
            if (!PlayerDataPrefs.GetSingleton().GetPlayerData().GuideCottageOnce)
            {
                PlayerDataPrefs.GetSingleton().GetPlayerData().GuideCottageOnce = true;
                Debug.Log("NNNNN");
                ProxyManager.playerDataProxy.WriteGuideData();
                //打开新手礼包
                PlayerDataPrefs.GetSingleton().GetPlayerData().GuideNewGiftBagStep = 1;
                PlayerDataPrefs.GetSingleton().GetPlayerData().GuidePlayComplete = true;
                
                //打开上架前的引导
                PlayerGuideManager.GetSingleton().SetGuideFlowStep(GUIDE_STEP.STEP_5);
                // The player's task list must hold at least one entry here.
                PlayerDataPrefs.GetSingleton().GetPlayerData().tasks[0].Finish();
                UIGuideGameFlow.NewCottageGuideFlag = true;//新手剧情引导结束
                //关卡模块
                GameAnalyticsManager.GetSingleton().OnGuideTutorial("Process", "9_CompleteLevel");
                PlayerGuideManager.LockScrollView = true;
                BattleManager.GetSingleton().SetBackType(BACK_TYPE.NEXT_COTTAGE_GUIDE);
                
            }
            else
            {
                BattleManager.GetSingleton().SetBackType(BACK_TYPE.MAP_COTTAGE);
            }
            MessageDispatcher.PostMessage(RSMessageType.CottagePass);
            ScenseManager.GetSingleton().BackToHomeTown();
            return;

        }

        //过关率，统计通关关卡ID分布
        GameAnalyticsManager.GetSingleton().HDCOnPlayerStageFinish("1",ProxyManager.cottageGameDataProxy.CottageID.ToString(), "1", isWin ? "1" : "0");
        if (isWin)
        {
            GameAnalyticsManager.GetSingleton().OnMissionComplete(ProxyManager.cottageGameDataProxy.CottageID.ToString());
            ProxyManager.playerDataProxy.SavePlayerSuccessCountForRateUs();
        }
        else
        {
            GameAnalyticsManager.GetSingleton().OnMissionFailed(ProxyManager.cottageGameDataProxy.CottageID.ToString(), "Death");
        }
        // Infinite mode always settles as a success, so its rewards and tasks are processed even
        // when the hero died.
        GameResult = CottageBattleState == BattleState.Infinite ? true : isWin;
        if (GameResult)
        {
            //处理装备相关加成
            ProcessCottageItem();

            //处理vip加成，VIP1获得金币增加20%
            if (ProxyManager.playerDataProxy.VIPType != 0)
            {
                // The VIP value is read as a percentage: 20 gives 0.2, so 1000 hundredths of gold
                // becomes 1000 + 200 = 1200. The int cast truncates any fraction.
                float addValue = ProxyManager.playerDataProxy.GetVIPGoldAdded() / 100.0f;
                GoldCountInGame += (int)(GoldCountInGame * addValue);
            }

            // Converts hundredths to whole gold with integer division, so 1299 becomes 12; the
            // task refreshes below divide GoldCountInGame by 100 the same way.
            int goldGained = 1 * GoldCountInGame / 100;
            int score = OperateManager.GetSingleton().GetHero().GetBattleData().point;

            if (score != 0)
                ProxyManager.playerDataProxy.GoldChange(-goldGained, "Level");

            GameAnalyticsManager.GetSingleton().HDCOnGoldGet("1", "0", goldGained.ToString(), ProxyManager.playerDataProxy.mPlayer.gold.ToString());
            ProxyManager.taskGameDataProxy.TaskDataRefresh(Task_SubType.MaxCoin, GoldCountInGame / 100, true);
            ProxyManager.taskGameDataProxy.TaskDataRefresh(Task_SubType.MaxCoinAdd, GoldCountInGame / 100, false);
            
            // Score is also kept in hundredths; from here score is whole points for tasks and the
            // ranking post.
            score /= 100;

            //任务
            ProxyManager.taskGameDataProxy.TaskDataRefresh(Task_SubType.ScoreCount, score, true);

            //判断是否是无限模式
            if (CottageBattleState == BattleState.Infinite)
            {
                ProxyManager.taskGameDataProxy.TaskDataRefresh(Task_SubType.ScoreCountInfiniteLevel, score, true);
                // The ranking post is sent only when a user name is known, using the whole-point
                // score computed above.
                if (!string.IsNullOrEmpty(SingletonMonoBehaviour<AccountManager>.Instance.UserName))
                {
                    SingletonMonoBehaviour<RankManager>.Instance.PostHighestScoreData(SingletonMonoBehaviour<AccountManager>.Instance.UserName, OperateManager.GetSingleton().GetHero().mData.templateid, score);
                }
            }

            //一定要先移除额外奖励，然后获取温热北南，否则金币就不对了
            OperateManager.GetSingleton().GetHero().GetBattleData().TakeItemToBag();
            // The score is read again after TakeItemToBag and divided by 100. The comparison is
            // strict, so equalling the stored record neither rewrites it nor sets NewRecord.
            int point = OperateManager.GetSingleton().GetHero().GetBattleData().point / 100;

            if (point > ProxyManager.cottageGameDataProxy.GetCottageRecord())
            {
                ProxyManager.cottageGameDataProxy.RefreshCottageRecord(point);
                NewRecord = true;
            }

            //重新设定广播过关监听事件
            //重新设定过关条件监听事件
            {
                MessageDispatcher.PostMessage(RSMessageType.CottagePass);
            }

            //过关时触发关卡完成条件
            mBattleConditionChecker.CheckCondition();
        }
        //背景音乐控制
        FMODAudioPlayer.SharedInstance().PlayBackgroundMusic(GameResult ? "event:/Music/level_clear" : "event:/Music/level_fail", false);

        // Infinite always opens the endless panel and counts an infinite success. Festival opens
        // the endless panel on a win, after adding a music entry, and the fail panel otherwise.
        // Every other stage type updates the success or failure count and opens the standard
        // settlement.
        if (CottageBattleState == BattleState.Infinite)
        {
            InfiniteSuccessCount++;
            UIPanelManager.Instance.OpenUI("UISettlement_endless_mode");
        }
        else if (CottageBattleState == BattleState.Festival)
        {
            if (GameResult)
            {
                PlayerDataPrefs.GetSingleton().GetPlayerData().AddMusic(99993);
            }

            UIPanelManager.Instance.OpenUI(GameResult ? "UISettlement_endless_mode" : "UISettlement_fail");
        }
        else
        {
            if (GameResult)
            {
                SuccessCount++;
            }
            else
            {
                FailedCount++;
                // On failure the death count is saved against this cottage ID.
                SingletonMonoBehaviour<GiftBagManager>.Instance.SaveLevelDieCount(ProxyManager.cottageGameDataProxy.CottageID);
            }

            UIPanelManager.Instance.OpenUI(GameResult ? "UISettlement" : "UISettlement_fail");
        }
    }


    /// <summary>
    /// Tweens the hero right to just past the camera rect (rect width plus hero width plus 5) over
    /// 2 seconds at a linear pace. iTween calls the completion method by name on this gameObject,
    /// so HeroLeaveEnd must keep its name and stay on this object for the win settlement to open.
    /// </summary>
    public void HeroLeaveScreen()
    {
        LastOneHitSuccess = false;
        Hero mainHero = OperateManager.GetSingleton().GetHero();
        Vector3 leaveTargetPosition = new Vector3(Screen.width, mainHero.transform.position.y, mainHero.transform.position.z);
        iTween.MoveTo(mainHero.gameObject, iTween.Hash("position", new Vector3(CameraManager.GetSingleton().ActorCameraRect.width + mainHero.GetWidth() + 5.0f, mainHero.transform.position.y, mainHero.transform.position.z), "time", 2.0f, "EaseType", "linear", "oncomplete", "HeroLeaveEnd", "oncompletetarget", gameObject));
    }


    public void HeroLeaveEnd()
    {
        OpenGameResult(true);
    }
	
    /// <summary>
    /// The battle managers are added as components on this same object; ReleasBattleReousrce
    /// destroys the same four, so the two calls must stay paired.
    /// </summary>
    public void CreateBattleScript()
    {
        gameObject.AddComponent<EnemyManager>();
        gameObject.AddComponent<BeatManager>();
        gameObject.AddComponent<EffectManager>();
        gameObject.AddComponent<TDActorManager>();
    }

    public void ReleasBattleReousrce()
    {
        Destroy(EnemyManager.GetSingleton());
        Destroy(BeatManager.GetSingleton());
        Destroy(EffectManager.GetSingleton());
        Destroy(TDActorManager.GetSingleton());
    }

    /// <summary>
    /// Time.timeScale 0 halts scaled-time work, including the WaitForSeconds in ShowClapperBoard.
    /// TD actors are paused only if their manager exists.
    /// </summary>
    public void PauseBattle()
    {
        Suspend();

        FMODAudioPlayer.SharedInstance().PauseAllAudioEffect();
        FMODAudioPlayer.SharedInstance().PauseBackgroundMusic();
    
        Time.timeScale = 0.0f;

        if (TDActorManager.IsInitialized())
        {
            TDActorManager.GetSingleton().Pause();
        }
    }

    public void ResumeBattle()
    {
        // The time scale is restored to exactly 1, not to any value it held before the pause.
        Time.timeScale = 1.0f;
        Resume();

        FMODAudioPlayer.SharedInstance().ResumeAllAudioEffect();
        FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();

        if (TDActorManager.IsInitialized())
        {
            TDActorManager.GetSingleton().Resume();
        }
    }

    public void PlayLevelBgMusic()
    {
        FMODAudioPlayer.SharedInstance().PlayBackgroundMusic(GetSingleton().mBattleMusic, false); 
    }
    
    /// <summary>
    /// Every change resets the beat counter first, so the BeatManager component must already be in
    /// place (CreateBattleScript adds it).
    /// </summary>
    public void SetBattleState(BattleState _state)
    {
        mState = _state;
        BeatManager.GetSingleton().ResetCounter();
        switch (mState)
        {
            case BattleState.Ready:
                {
                    // TD stages skip both the level music and the guide start in Ready.
                    if (CottageBattleState  != BattleState.TD)
                    {
                        if (!ProxyManager.cottageGameDataProxy.IsGuideLevel())
                        {
                            PlayLevelBgMusic();
                        }
                        else
                        {
                            //故事剧情提示
                            PlayerGuideManager.GetSingleton().SetGuideStep(GUIDE_STEP.STEP_1);
                            PlayerGuideManager.GetSingleton().SetGuideState(GUIDE_STATE.Running);
                            //UINpcTalking 不需要打开
                            UIPanelManager.Instance.PreloadUI("UINpcTalking");
                            //引导控制界面
                            UIPanelManager.Instance.OpenUI("UIGuideGamePlay");
                        }

                        // Cottage IDs 1001 and 1002 also open the guide play UI, whether or not
                        // the guide branch above already opened it.
                        if (ProxyManager.cottageGameDataProxy.CottageId() == 1001 || ProxyManager.cottageGameDataProxy.CottageId() == 1002)
                        {
                            UIPanelManager.Instance.OpenUI("UIGuideGamePlay");
                        }
                    }
                }
                break;
            case BattleState.Normal:
            case BattleState.TD:
            case BattleState.Boss:
            case BattleState.Jump:
            case BattleState.Infinite:
            case BattleState.Guide:
            case BattleState.Festival:
                {
                    // Recording the playing phase here is what lets Resume return to it after
                    // Suspend.
                    mStageState = mState;
                    GetSingleton().Pause = false;
                    // pre load perfect control before start battle
                    FMODAudioPlayer.SharedInstance().PreLoadSoundEffect("event:/SFX/Defence_Perfect");
                    FMODAudioPlayer.SharedInstance().PreLoadSoundEffect("event:/SFX/Iterm_Drop");
                    PreLoadAudioEventPerfect();
                    BeatManager.GetSingleton().StartBeatMusic(true);
                    ScenseManager.GetSingleton().StartDistanceCount(true);
                    Hero hero = OperateManager.GetSingleton().GetHero();
                    Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
                    BattleState state = BattleManager.GetSingleton().GetBattleState();

                    // Infinite levels build beats from random groups with marker events instead of
                    // loading the cottage's fixed beats from index 0. Guide levels load fixed
                    // beats and also register marker events below.
                    if (state == BattleState.Infinite)
                    {
                        BeatManager.GetSingleton().InitRandomGroupCount();
                        BeatManager.GetSingleton().RegisterMarkerEvent();
                    }
                    else
                    {
                        BeatManager.GetSingleton().UpdateCottageBeats(0);
                    }

                    // The clapper board appears 2 seconds into play for 3.5 seconds, but only for
                    // stages that are not Infinite, TD, Festival or a guide level.
                    if (state != BattleState.Infinite && state != BattleState.TD && !ProxyManager.cottageGameDataProxy.IsGuideLevel() && state != BattleState.Festival)
                    {
                        StartCoroutine(ShowClapperBoard(2.0f, 3.5f));
                    }

                    if (state == BattleState.Guide)
                    {
                        BeatManager.GetSingleton().RegisterMarkerEvent();
                    }
                }
                break;
            // Blind fades the camera effect from white to a colour value that BossAppear then
            // starts from, so the two colour values must stay matched.
            case BattleState.Blind:
                {
                    ScenseManager.GetSingleton().CurrentMap = 0;
                    CameraManager.GetSingleton().ChangeCameraEffect(Color.white, new Color(0.302f, 0.365f, 0.922f));
                }
                break;
            case BattleState.BossAppear:
                {
                    ScenseManager.GetSingleton().CurrentMap = 0;
                    CameraManager.GetSingleton().ChangeCameraEffect(new Color(0.302f, 0.365f, 0.922f), Color.black);
                    UIBattleMain.GetSingleton().ActivateMask(false);
                    BeatManager.GetSingleton().StartBeatMusic(false);
                    UIBattleMain.GetSingleton().ClearBeat();
                    EnemyManager.GetSingleton().Clear();
                    BeatManager.GetSingleton().Clear();
                    ScenseManager.GetSingleton().StartDistanceCount(false);
                    UIBattleMain.GetSingleton().ShowBattleBossAppearAnim();
                }
                break;
            case BattleState.End:
                break;
        }
    }

    /// <summary>
    /// Needs hero.mData set, because the hero's own perfect-hit audio event is read from it.
    /// </summary>
    public void PreLoadAudioEventPerfect()
    {
        Hero hero = OperateManager.GetSingleton().GetHero();
        FMODAudioPlayer.SharedInstance().PreLoadSoundEffect(hero.mData.AudioEventPerfect);
    }

    public void CloseClapperBoard()
    {
        UIClapperBoard.Interrupt = true;
        UIPanelManager.Instance.CloseUI("UIClapperBoard");
        FMODAudioPlayer.SharedInstance().StopAudioEffect("event:/SFX/UI/Level_Title");
    }

    /// <summary>
    /// Interrupt is cleared on start and checked only after the ready wait. A close during that
    /// wait cancels the board; a close during display just ends it early, and the final CloseUI
    /// call still runs.
    /// </summary>
    public IEnumerator ShowClapperBoard(float readyTime, float durationTime)
    {
        UIClapperBoard.Interrupt = false;
        // 进度条上显示的那块摩登板
        yield return new WaitForSeconds(readyTime);
        BattleState state = BattleManager.GetSingleton().GetBattleState();
        if (UIClapperBoard.Interrupt)
        {
            yield break;
        }
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/Level_Title", true, false, false, 120.0f);
        
        if (UIPanelManager.Instance.OpenUI("UIClapperBoard"))
        {
            UIClapperBoard.GetSingleton().SetText(ProxyManager.cottageGameDataProxy.CottageID);
        }
        yield return new WaitForSeconds(durationTime);

        UIPanelManager.Instance.CloseUI("UIClapperBoard");
    }

    /// <summary>
    /// In Infinite mode only the first death per level fetches a revive ad and shows the popup;
    /// later deaths do nothing here. Other stage types always show the popup.
    /// </summary>
    public void OnRevive()
    {
        if (CottageBattleState == BattleState.Infinite)
        {
            if (ReviveCount < 1)
            {
                ReviveCount++;
                //预拉去一个广告-----复活广告
                AdNetworksManager.GetSingleton().Fetch(AD_TYPE.Incentivized, "revive");
                PopupReviveUI();
            }
        }
        else
        {
            // Plays a video ad and clears the flag, so one ad plays each time ReviveHero is set;
            // the popup opens either way.
            if (ReviveHero)
            {
                Debug.Log("播放了一条视频广告啦啦啦");
                Utility.PlayVideoAd(WAY_OF_WATCH.Revive);
                ReviveHero = false;
            }

            PopupReviveUI();
        }
    }

    public void Revive()
    {
        ++ReviveTimes;
        // Read before the popup closes; the cast truncates, so a TimeStay of 4.8 reports 4.
        int delayTick = (int)UIRevivePop.GetSingleton().TimeStay;
        if (CottageBattleState == BattleState.Normal)
        {
            GameAnalyticsManager.GetSingleton().OnRevive("Result", "Revive", "ReviveLevelId", ProxyManager.cottageGameDataProxy.CottageID.ToString(), "ReviveDuration", delayTick.ToString());
            GameAnalyticsManager.GetSingleton().OnCottage(ProxyManager.cottageGameDataProxy.CottageID, "ReviveRatio", "Revive", "ReviveDuration", ReviveTimes.ToString());
        }
        if (CottageBattleState == BattleState.Infinite)
        {
            GameAnalyticsManager.GetSingleton().OnReviveInfinite("Result", "Revive", "ReviveDuration", delayTick.ToString());
        }
        // The actor is revived and the UI reset before ResumeBattle restores the time scale and
        // the saved phase.
        Pause = false;
        UIPanelManager.Instance.CloseUI("UIRevive_popup");
        ReviveActor();

        UIBattleMain.GetSingleton().Reset();
        BeatManager.GetSingleton().StopUpdate = false;
        ResumeBattle();
        if (CottageBattleState == BattleState.Infinite)
        {
            GameAnalyticsManager.GetSingleton().OnPlayGameInfiniteLevelTimes("ReviveRatio", "Revive", "ReviveCount", ReviveTimes.ToString());
        }
        // Outside Infinite and Boss stages, if EnemyManager.IsLastOneHit(0) holds after the
        // revive, the battle ends straight away.
        if (GetSingleton().CottageBattleState != BattleState.Infinite)
        {
            if (CottageBattleState != BattleState.Boss)
            {
                if (EnemyManager.GetSingleton().IsLastOneHit(0))
                {
                    EndBattle();
                }
            }
        }
    }

    /// <summary>
    /// ResumeBattle runs before the End state so that Time.timeScale returns to 1 after the revive
    /// popup set it to 0. cancelRevive only decides whether revive-cancel analytics are sent, and
    /// Infinite mode settles its remaining gold at once.
    /// </summary>
    public void GameOver(float duration, bool cancelRevive = true)
    {
        OperateManager.GetSingleton().GetHero().SetState(EnumActorState.Dead, EnumActorSubState.None, true);
        ContinueFlag = false;
        CameraManager.GetSingleton().PauseCameraMove();
        ResumeBattle();
        SetBattleState(BattleState.End);
        EnemyManager.GetSingleton().SetMonsterRunAway();
        int duraInt = (int)duration;
        if (CottageBattleState == BattleState.Normal)
        {
            GameAnalyticsManager.GetSingleton().OnPlayGameTimes("Result", "Failed");
            if (cancelRevive)
            {
                GameAnalyticsManager.GetSingleton().OnRevive("Result", "Cancel", "CancelLevel", ProxyManager.cottageGameDataProxy.CottageID.ToString(), "CancelReviveDuration", duraInt.ToString());
            }
            GameAnalyticsManager.GetSingleton().OnCottage(ProxyManager.cottageGameDataProxy.CottageID, "ReviveRatio", "Cancel");
        }
        if (CottageBattleState == BattleState.Infinite)
        {
            if (cancelRevive)
            {
                GameAnalyticsManager.GetSingleton().OnPlayGameInfiniteLevelTimes("ReviveRatio", "Cancel");
                GameAnalyticsManager.GetSingleton().OnReviveInfinite("Result", "Cancel", "CancelReviveDuration", duraInt.ToString());
            }

            //无限模式下立即结算奖励直接死亡时也统计奖励
            EnemyManager.GetSingleton().CalcLeftGoldImmediatly();
        }

        MessageDispatcher.PostMessage(RSMessageType.ShowHurtAnimation);
    }

    public void PopupReviveUI()
    {
        // PauseBattle sets the time scale to 0 before the popup opens, so the battle stays frozen
        // until Revive or GameOver resumes it.
        GetSingleton().PauseBattle();
        UIPanelManager.Instance.OpenUI("UIRevive_popup"); 
    }

    public void PauseTDAcorUpdate()
    {
        if (CottageBattleState == BattleState.TD)
        {
            TDActorManager.GetSingleton().PauseTDActor();
        }
    }

    /// <summary>
    /// Both branches give 40 with the same flags to SetNoDamageStatus. The TD actor resets hp
    /// before its timeline update; the hero has its timeline rebuilt with SectionBPM before hp is
    /// reset.
    /// </summary>
    public void ReviveActor()
    {
        if (CottageBattleState == BattleState.TD)
        {
            TDActor actor = TDActorManager.GetSingleton().GetMainTDActor();
            actor.ResetHp();
            actor.SetNoDamageStatus(true, true, 40);
            actor.UpdateTimeLine();
        }
        else
        {
            Hero actor = OperateManager.GetSingleton().GetHero();
            BeatManager.GetSingleton().UpdateActorTimeLine(SectionBPM);
            actor.SetNoDamageStatus(true, true, 40);
            actor.ResetHp();
        }
    }

    /// <summary>
    /// Returns the actor's original hp, not its current hp; TD stages read the main TD actor.
    /// </summary>
    public int GetActorHp()
    {
        if (CottageBattleState == BattleState.TD)
        {
            TDActor actor = TDActorManager.GetSingleton().GetMainTDActor();
            return actor.mActorInfor.OriginalHp;
        }
        else
        {
            Hero actor = OperateManager.GetSingleton().GetHero();
            return actor.mActorInfor.OriginalHp;
        }
    }

    public BattleState GetBattleState()
    {
        return mState;
    }

    public void SetBattleMode(BattleMode mode)
    {
        mMode = mode;
    }
	
    public void IsCompleteSection(int hp)
    {
    }

	
    public BattleMode GetBattleMode()
    {
        return mMode;
    }

    /// <summary>
    /// Separate from BattleState.Pause: set by SetGamePause, by Revive, and cleared when a playing
    /// phase starts.
    /// </summary>
    bool _pause;

    public bool Pause
    {
        get { return _pause; }
        set { _pause = value; }
    }
    /// <summary>
    /// Event name set from the level template in LoadBattleCottage and played by PlayLevelBgMusic
    /// on Ready.
    /// </summary>
    public string mBattleMusic;
    /// <summary>
    /// Used by GetTimeScaleRatio and by the hero's timeline rebuild on revive.
    /// </summary>
    public float SectionBPM;
    public float LevelBPM;
    /// <summary>
    /// The level's stage type from the template's StageType, written only by LoadBattleCottage in
    /// this class; mState is the phase that changes during play.
    /// </summary>
    public BattleState CottageBattleState;
    /// <summary>
    /// Steps run in order: beats load and are awaited before the BPM is read from their first item,
    /// the scene loads, then the stage type, win conditions, tower defence actor, per-level
    /// counters and monsters are set up, ending with the gold pool.
    /// </summary>
    public IEnumerator LoadBattleCottage(int cottageid)
    {

        ProxyManager.guideDataProxy.isGuide = cottageid == GameDefine.FIRST_COTTAGE_ID;
        //进场前加载节拍txt
        UNetPkg.CottageTemplate template = ProxyManager.cottageDataProxy.GetTemplateById(cottageid);
        yield return StartCoroutine(BeatManager.GetSingleton().LoadCottageBeats(template.musicbeat));
        LevelBPM = BeatManager.GetSingleton().CurrentLevelBeat.GetItem(0).BPM;
        yield return StartCoroutine(ScenseManager.GetSingleton().LoadScense(template));
        mBattleMusic = template.musicBG;

        CottageBattleState = (BattleState)template.StageType;
        GoldCountInGame = 0;
        //设置过关任务
        LoadBattleCondition(ProxyManager.cottageGameDataProxy.RealTask(template));

        // Monster IDs are comma-separated. Empty entries are skipped, IDs with no template are
        // skipped, and a non-numeric entry makes int.Parse throw.
        string[] monsterid = template.MainBattleenemyID.Split(new char[] { ',' });
        int TowerDefenceId = template.TowerDefneceID;
        //init tower defence actor 
        if (TowerDefenceId != -1)
        {
            // An ID of -1 means no tower defence actor, and an ID without a template is skipped
            // quietly.
            UNetPkg.TowerDefenceTemplate tdTemplate = ProxyManager.towerDefneceProxy.GetTemplateById(TowerDefenceId);
            if (tdTemplate != null)
            {
                TDActorManager.GetSingleton().LoadTDActor(tdTemplate);
            }
        }
        EnemyManager.GetSingleton().KilledMonsterCount = 0;
        ReviveTimes = 0;

        PerfectTimes = 0;    //出拳统计 perfect
        GoodTimes = 0;   //good
        MissTimes = 0;   //miss
        RecordGoodPoints = 0; //记录good转换为perfect对应的加分
        RecordTimeNeed = 0;  //过关时间
        RecordTime = 0;  //记录游戏时间，用于小游戏统计
        ReviveCount = 0; //复活次数

        for (int i = 0; i < monsterid.Length; i++)
        {
            if (string.IsNullOrEmpty(monsterid[i]) == true)
            {
                continue;
            }
            UNetPkg.MonsterTemplate monster = ProxyManager.monsterDataProxy.GetTemplateById(int.Parse(monsterid[i]));
            if (monster == null)
            {
                continue;
            }
            EnemyManager.GetSingleton().LoadMonsters(int.Parse(monsterid[i]), monster);
        }
        // The gold pool is set up only after every monster has been loaded.
        EnemyManager.GetSingleton().InitGoldPool();
    }

    /// <summary>
    /// The zero case is only logged; the division still runs and its result is returned.
    /// </summary>
    public float GetTimeScaleRatio()
    {
        if (SectionBPM == 0)
        {
            Debug.Log("secionBPM");
        }
        return SectionBPM / GameDefine.BASE_BPM;
    }

    public IEnumerator LoadUnlimitedCottage(int cottageid)
    {

        yield break ;
    }

    /// <summary>
    /// True in every phase except End.
    /// </summary>
    public bool isScenseActive()
    {
        return !(GetBattleState() == BattleState.End);
    }
	
    public void AddPoint(int _add)
    {
        OperateManager.GetSingleton().GetHero().SendMessage(ActorMsg.ActorMsg_PointGet, _add);
    }


    /// <summary>
    /// 臂甲竟竟ID,1:弸乣看币#2,3:边甲敷璄怠啶#2...
    /// </summary>
    /// <param name="task"></param>
    private void LoadBattleCondition(string task)
    {
        // Replaces any previous conditions, then adds each comma-separated entry in order. Empty
        // entries are skipped, so "a,,b," adds a and b.
        mBattleConditionChecker.Reset();

        string[] subTasks = task.Split(new char[] { ',' });
        for (int s = 0; s < subTasks.Length; s++)
        {
            if (string.IsNullOrEmpty(subTasks[s]))
            {
                continue;
            }
            mBattleConditionChecker.AddTask(subTasks[s]);
        }
    }

    private void Load(string task)
    {
        // Behaves the same as LoadBattleCondition: reset, split on commas, skip empty entries, add
        // the rest in order.
        mBattleConditionChecker.Reset();

        string[] subTasks = task.Split(new char[] { ',' });
        for (int s = 0; s < subTasks.Length; s++)
        {
            if (string.IsNullOrEmpty(subTasks[s]))
            {
                continue;
            }
            mBattleConditionChecker.AddTask(subTasks[s]);
        }
    }

    public IEnumerator Restart()
    {
        // Restart just quits to the home town; the coroutine ends right after.
        BattleManager.GetSingleton().QuitGame();
        yield break;
    }

    /// <summary>
    /// Each check is tried in order and the first match decides. A dialogue, revive popup or any
    /// settlement panel blocks pausing, as do a zero time scale and the Pause phase.
    /// </summary>
    public bool IsAllowPause()
    {
        if (UIPanelManager.Instance != null && UIPanelManager.Instance.IsUIOpened("UINpcTalking"))
        {
            return false;
        }

        if (UIPanelManager.Instance.IsUIOpened("UIRevive_popup"))
        {
            return false;
        }

        if (UIPanelManager.Instance.IsUIOpened("UISettlement") ||
            UIPanelManager.Instance.IsUIOpened("UISettlement_fail") ||
            UIPanelManager.Instance.IsUIOpened("UISettlement_endless_mode"))
        {
            return false;
        }

        if (Time.timeScale == 0)
        {
            return false;
        }
        
        if (BattleManager.GetSingleton().GetBattleState() == BattleState.Pause)
        {
            return false;
        }
        
        // The UIPause check is reached only after the time-scale and Pause-phase checks have
        // passed, and it returns before the LastOneHitSuccess and End checks.
        if (UIPanelManager.Instance.IsUIOpened("UIPause"))
        {
            return true;
        }
        
        if (LastOneHitSuccess)
        {
            return false;
        }
        
        if (GetBattleState() == BattleState.End)
        {
            return false;
        }
        return true;
    }

    public void PauseAndShowUI()
    {
        if (!IsAllowPause())
        {
            return;
        }

        PauseBattle();
        UIPanelManager.Instance.OpenUI("UIPause");
    }
	
	
    public void ProcessBattleDrop(int loot, Actor target, string dropSource)
    {   
        // The loot ID needs an item template, because its name is read for analytics straight
        // away.
        UNetPkg.ItemTemplate template = ProxyManager.itemProxy.GetTemplateById(loot);

        GameAnalyticsManager.GetSingleton().OnBonusDrop(dropSource, template.Name);
        
        //掉落材料时的音效
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/Iterm_Drop", true, false, false, 120.0f); 
        
        // Materials go straight into the bag; other items go into the hero's battle data, which
        // OpenGameResult moves to the bag through TakeItemToBag on a win.
        if (template.Type == (int)BagItemType.Mateial)
        {
            ProxyManager.bagDataProxy.AddItem(loot, 1);
        }
        else
        {
            // 这里添加的是表现数据，获得的道具格子动画表现，表现的都是材料类，属于ui表现，所以不用管mHero的数据是什么。
            BattleData heroBattleData = OperateManager.GetSingleton().GetHero().GetBattleData();
            heroBattleData.InsertBagItem(loot, 1);
        }
        // Every drop except BLOODEPILONGUE shows item pop text over the target; that one activates
        // a talent buff effect instead.
        if (loot !=(int)BagItemEquipment.BLOODEPILONGUE)
        {
            PopCenter.GetSingleton().PopText(PopType.Item, null, target, 0, 0, loot);
        }
        else
        {
            //飘字，猝死尾巴
            UIBattleMain.GetSingleton().TalentActive("buff_04");
        }
        
    }
}
