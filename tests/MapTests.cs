/*
 * Checks the level map against a set-up save: star counts, chapter and hard-mode locks, the
 * difficulty switch, the tutorial's path, the new-level badge, and the unlock rules in
 * CottageGameDataProxy. Most tests build the save with Fresh.LevelsPassed, which passes 9998 and
 * 1001 with two tasks and opens 1002. They then drive the map with taps and read UIMap's fields.
 * The last test skips the UI: it sets CottageID on the proxy and posts CottagePass or
 * CottageTaskSuccess, and each message applies the rules to that level.
 */
using UnityEngine;
using Xunit;

public class MapTests
{
    [Fact]
    public void ChaptersArrowsAndDifficultiesShowAndALevelOpensItsBrief()
    {
        Fresh.Run(() =>
        {
            Fresh.LevelsPassed(0);
            Fresh.Town();
            Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 2");
            Fresh.Do("tap UIRoot/UIMap/mStages_1", "wait 1");
            // X2 comes from 1001's two finished tasks in LevelsPassed.
            Assert.Contains("UIMap/starCount/starCountNumber: X2", Fresh.Do("show"));
            UIStage chapter = UIMap.GetSingleton().mStages[1];
            // The level shows two of its star objects, matching those two tasks.
            Assert.True(chapter.mCottages[0].mStars[1].activeSelf);
            Assert.False(chapter.mCottages[0].mStars[2].activeSelf);
            // 1002 is open because LevelsPassed added its record; 1003 has none and stays locked.
            Assert.False(chapter.mCottages[1].ObjLock.activeSelf);
            Assert.True(chapter.mCottages[2].ObjLock.activeSelf);

            Fresh.Do("tap UIRoot/UIMap/mRightArrow", "wait 1");
            // Chapter 2 is locked: chapter 1 has 2 of the 6 stars needed.
            Assert.Contains("chapterLockContent: Collect 6 stars in chapter 1 to open chapter 2.", Fresh.Do("show"));
            Fresh.Do("tap UIRoot/UIMap/mLeftArrow", "wait 1", "tap UIRoot/UIMap/mDarkPress");
            // mDarkPress closes the chapter, and the star count goes with it.
            Assert.DoesNotContain("starCount", Fresh.Do("show"));
            Fresh.Do("tap UIRoot/UIMap/hard", "wait 1", "tap UIRoot/UIMap/mStages_1", "wait 1");
            string shown = Fresh.Do("show");
            Assert.Contains("UIMap/LabelDifficulty: Hard", shown);
            // Hard chapter 1 needs 12 easy stars, and the save has only 2.
            Assert.Contains("chapterLockContent: Collect 12 stars in chapter 1 to open its hard mode.", shown);

            // Switched with the chapter open, its star count follows the difficulty.
            Fresh.Do("tap UIRoot/UIMap/easy", "wait 1");
            Assert.Contains("UIMap/starCount/starCountNumber: X2", Fresh.Do("show"));
            Fresh.Do("tap UIRoot/UIMap/mStages_1/mCottages_1", "wait 1");
            shown = Fresh.Do("show");
            Assert.Contains("UIMap/LabelDifficulty: Easy", shown);
            Assert.Contains("UITarget_plot/LabelStage: 1-2", shown);
            // The brief for 1-2 shows that level's second task.
            Assert.Contains("PanelNoramlCottage/task_2/desc: Score 120 points.", shown);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void BackInTownFromAHardLevelTheMapStaysHardAndEasyTakesTheFirstTap()
    {
        Fresh.Run(() =>
        {
            Fresh.LevelsPassed(0);
            Fresh.Town();
            // Back from a hard level: the town reloads with the map rebuilt.
            ProxyManager.cottageGameDataProxy.SwitchDifficulty();
            ScenseManager.GetSingleton().BackToHomeTown();
            Fresh.Do("wait 5", "tap UIRoot/UITown/ButtonMap", "wait 2");
            Assert.Contains("UIMap/LabelDifficulty: Hard", Fresh.Do("show"));
            // A single tap on easy switches the proxy's difficulty and the label.
            Fresh.Do("tap UIRoot/UIMap/easy", "wait 1");
            Assert.Equal(DIFFICULTY_MODE.EASY, ProxyManager.cottageGameDataProxy.Difficulty);
            Assert.Contains("UIMap/LabelDifficulty: Easy", Fresh.Do("show"));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TheTutorialLeadsToItsLevelAndAfterItToTheFirstBrief()
    {
        Fresh.Run(() =>
        {
            // A new save shows the welcome popup, and the guide arrow then points at the map
            // button.
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3", "tap UIRoot/UIWelcome_popup/btnConfirm", "wait 1");
            Assert.True(UIGuideGameFlow.GetSingleton().ArrowMapButton.activeSelf);
            Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 1", "tap UIRoot/UIMap/mStages_1", "wait 1");
            // While the guide runs, tapping chapter 1 does not select it.
            Assert.False(UIMap.GetSingleton().mStages[1].MIsSelected);
            Fresh.Do("tap UIRoot/UIMap/mStages_0", "wait 1");
            Assert.True(UIGuideGameFlow.GetSingleton().ArrowMapCottage.activeSelf);
            // The tutorial level enters the battle straight from the map, with no brief; its id is
            // 9998.
            Fresh.Do("tap UIRoot/UIMap/mStages_0/mCottages_0");
            Assert.Equal(GAMESTATE.GAME_STATE_BATTLE, StateManager.GetSingleton().GetCurrentGAMESTATE());
            Assert.Equal(9998, ProxyManager.cottageGameDataProxy.CottageID);

            // The tutorial level is won (the battle's part): back in town the map opens on chapter 1,
            // whose first brief leads through the boost slot to enter.
            Fresh.Do("wait 5");
            // Called directly, the win is taken as the battle's result, and the town then opens
            // the map on chapter 1.
            BattleManager.GetSingleton().OpenGameResult(true);
            Fresh.Do("wait 5");
            Assert.True(UIMap.GetSingleton().mStages[1].MIsSelected);
            // Closing the item chooser without picking leaves the arrow pointing at enter.
            Fresh.Do("tap UIRoot/UIMap/mStages_1/mCottages_0", "wait 1", "tap UIRoot/UITarget_plot/items_0/btn", "wait 1",
                "tap UIRoot/UIItemChoose/btnClose", "wait 1");
            Assert.True(Fresh.Panel<UIBattleEnterPop>(UIBattleEnterPop.UIName).ObjArrowConfirm.activeSelf);
            Fresh.Do("tap UIRoot/UITarget_plot/enter");
            Assert.Equal(1001, ProxyManager.cottageGameDataProxy.CottageID);
            // After enter, the event locker is at EVENT_ID.ALL.
            Assert.Equal(EVENT_ID.ALL, EventLockerManager.GetSingleton().Event);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void ANewLevelAppearsWithItsAnimationAndBadgeWhichHardModeClears()
    {
        Fresh.Run(() =>
        {
            Fresh.LevelsPassed(0);
            Fresh.Town();
            // What passing 1-2 leaves: the level played and the next one unlocked.
            ProxyManager.cottageGameDataProxy.CottageID = 1002;
            ProxyManager.cottageGameDataProxy.UnlockCottage(DIFFICULTY_MODE.EASY, 1003);
            Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 3");
            UIMap map = UIMap.GetSingleton();
            Assert.True(map.mStages[1].MIsSelected);
            Assert.True(map.mStages[1].mCottages[2].gameObject.activeSelf);
            Assert.False(map.mStages[1].mCottages[2].ObjLock.activeSelf);
            // Opening the map uses up the pending unlock, leaving -1, and sets UnlockCottageFlag
            // to play the animation.
            Assert.Equal(-1, ProxyManager.cottageGameDataProxy.unlockcottage);
            Assert.True(map.UnlockCottageFlag);
            Assert.True(map.newfunc[0].mTipObj.activeSelf);
            // The first tap closes the chapter; switching to hard then hides the badge.
            Fresh.Do("tap UIRoot/UIMap/mDarkPress", "tap UIRoot/UIMap/hard", "wait 1");
            Assert.False(map.newfunc[0].mTipObj.activeSelf);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void PassesAndStarsUnlockLevelsChaptersAndHardMode()
    {
        Fresh.Run(() =>
        {
            // This test has no Fresh.Town; the save is new and only the proxy and its messages are
            // used.
            CottageGameDataProxy cottages = ProxyManager.cottageGameDataProxy;
            cottages.CottageID = 9998;
            // Passing 9998 opens chapter 1 and its first level, 1001.
            MessageDispatcher.PostMessage(RSMessageType.CottagePass);
            Assert.True(cottages.HasChapterUnlock(DIFFICULTY_MODE.EASY, 1));
            Assert.True(cottages.HasCottageUnlock(DIFFICULTY_MODE.EASY, 1001));

            cottages.CottageID = 1001;
            cottages.RefreshCottageRecord(500);
            // With a record of 500 on 1001, the pass opens 1002 and stores it as the pending
            // unlock.
            MessageDispatcher.PostMessage(RSMessageType.CottagePass);
            Assert.True(cottages.HasCottageUnlock(DIFFICULTY_MODE.EASY, 1002));
            Assert.Equal(1002, cottages.unlockcottage);
            Assert.False(cottages.HasChapterUnlock(DIFFICULTY_MODE.EASY, 2));

            // Six stars of chapter 1 open chapter 2, twelve its hard mode.
            for (int id = 1001; id <= 1004; id++)
            {
                cottages.CottageID = id;
                cottages.RefreshCottageRecord(500);
                cottages.GetCottageData(DIFFICULTY_MODE.EASY).task = new[] { 1, 1, 1 };
                MessageDispatcher.PostMessage(RSMessageType.CottageTaskSuccess);
                Assert.Equal(id > 1001, cottages.HasChapterUnlock(DIFFICULTY_MODE.EASY, 2));
                Assert.Equal(id > 1003, cottages.HasCottageUnlock(DIFFICULTY_MODE.HARD, 1001));
                Assert.Equal(id > 1003, cottages.HasCottageUnlock(DIFFICULTY_MODE.HARD, 1002));
            }
            // Chapter 2's first level, 2001, opens with the chapter.
            Assert.True(cottages.HasCottageUnlock(DIFFICULTY_MODE.EASY, 2001));
            Assert.Equal(12, cottages.GetStarCountOfChapter(DIFFICULTY_MODE.EASY, 1));
            // The chapter's hard levels open with its hard mode, by their rules.
            Assert.True(cottages.HasCottageUnlock(DIFFICULTY_MODE.HARD, 1006));

            // Tasks and cost follow the chosen difficulty.
            UNetPkg.CottageTemplate template = ProxyManager.cottageDataProxy.GetTemplateById(1001);
            // On easy, RealTask gives "1,2,3"; after the switch it gives "11,12,13" and RealExpend
            // gives 2.
            Assert.Equal("1,2,3", cottages.RealTask(template));
            cottages.SwitchDifficulty();
            // SwitchDifficulty also sets the static BattleManager.DifficultyMode.
            Assert.Equal(DIFFICULTY_MODE.HARD, BattleManager.DifficultyMode);
            Assert.Equal("11,12,13", cottages.RealTask(template));
            Assert.Equal(2, cottages.RealExpend(template));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }
}
