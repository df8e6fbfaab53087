/*
 * Drives the town's mission, achievement, login-reward and gift-bag panels through Fresh scripts
 * of taps, waits and "show", then checks the save (PlayerData), the proxies and the shown labels.
 * Most tests get a town save from Fresh.Town inside Fresh.Run, and most end by asserting that
 * EngineLoop.Exceptions is empty. Day changes come from two helpers. Yesterday dates the save one
 * day back. NextDay does the same, then closes the daily bonus popup and opens it again. The
 * gift-bag test chains Fresh.Again restarts after the first run, so each later start checks what
 * the earlier one left.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Daily missions, achievements, the 7-day login reward and the gift panels.
/// </summary>
public class MissionTests
{
    /// <summary>
    /// The save dated yesterday.
    /// </summary>
    static void Yesterday(PlayerData data)
    {
        // DateTime.AddDays handles month and year edges. Run on 1 March, the save gets the last
        // day of February, so Year, Month and Day always name a real date.
        System.DateTime yesterday = System.DateTime.Now.AddDays(-1);
        data.Year = yesterday.Year;
        data.Month = yesterday.Month;
        data.Day = yesterday.Day;
    }

    /// <summary>
    /// Precondition: the daily bonus popup is open, since the first tap is its back button. The
    /// save is dated yesterday before the popup is closed and reopened from the town.
    /// </summary>
    static void NextDay(PlayerData data)
    {
        Yesterday(data);
        Fresh.Do("tap UIRoot/UIPopup_dailybonus/back", "tap UIRoot/UITown/ButtonDailyBonus");
    }

    [Fact]
    public void DailyMissionsShowRefreshAndPayOutOnceWhenAllAreFinished()
    {
        Fresh.Run(() =>
        {
            PlayerData data = Fresh.Town();
            Fresh.Do("tap UIRoot/UITown/ButtonDailyMission", "wait 1");
            string shown = Fresh.Do("show");
            Assert.Contains("[UIPopup_daily_mission]", shown);
            // Three missions are dealt for the day, and the first row's progress label starts at 0
            // over its target.
            Assert.Equal(3, data.tasks.Count);
            Assert.Contains("DailyMissionLists_0/LabelProgress: 0/", shown);

            // the ad refreshes the unfinished missions from the day's pool
            int before = data.tasks[0].taskId;
            Fresh.Do("tap UIRoot/UIPopup_daily_mission/ButtonAd", "wait 1");
            // Only the first task's id is compared, so the check needs just that one mission to be
            // swapped by the ad.
            Assert.NotEqual(before, data.tasks[0].taskId);

            int gold = data.MainPlayer.gold;
            // Tasks are finished directly in the save. The popup is then closed and reopened so
            // its rows are built from the finished tasks before the reward is tapped.
            foreach (TaskData task in data.tasks)
            {
                task.Finish();
            }
            Fresh.Do("tap UIRoot/UIPopup_daily_mission/back", "tap UIRoot/UITown/ButtonDailyMission");
            // Two taps in a row: the expected gain of 1000 shows that the second tap pays nothing.
            Fresh.Do("tap UIRoot/UIPopup_daily_mission/ButtonReward", "tap UIRoot/UIPopup_daily_mission/ButtonReward");
            Assert.Equal(gold + 1000, data.MainPlayer.gold);
            // Reopening the popup and tapping again on the same day still leaves gold at the first
            // payout.
            Fresh.Do("tap UIRoot/UIPopup_daily_mission/back", "tap UIRoot/UITown/ButtonDailyMission");
            Fresh.Do("tap UIRoot/UIPopup_daily_mission/ButtonReward");
            Assert.Equal(gold + 1000, data.MainPlayer.gold);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void AnAchievementRewardIsClaimedOnce()
    {
        Fresh.Run(() =>
        {
            PlayerData data = Fresh.Town();
            // The first achievement is finished before the panel opens, so its row can pay out.
            // One row is expected for each achievement the proxy holds.
            TaskData first = ProxyManager.taskGameDataProxy.GetAchievements()[0];
            first.Finish();
            Fresh.Do("tap UIRoot/UITown/ButtonAchievement", "wait 1");
            UIAchievementItem[] rows = Fresh.Panel<UIAchievement>(UIAchievement.UIName).GetComponentsInChildren<UIAchievementItem>();
            Assert.Equal(ProxyManager.achivementProxy.GetDataCount(), rows.Length);
            int gold = data.MainPlayer.gold;
            // The tapped grid/1 row is the one checked below through rows[0] and first. Two taps
            // pay 1000 once, move the task to ACHIEVE and disable the row's button.
            Fresh.Do("tap UIRoot/UIAchievement/grid/1/getReward", "tap UIRoot/UIAchievement/grid/1/getReward");
            Assert.Equal(gold + 1000, data.MainPlayer.gold);
            Assert.Equal(TaskStatus.ACHIEVE, first.status);
            Assert.False(rows[0].getReward.isEnabled);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TheLoginRewardIsClaimedOnANewDayAndNotTwiceTheSameDay()
    {
        Fresh.Run(() =>
        {
            PlayerData data = Fresh.Town();
            Fresh.Do("tap UIRoot/UITown/ButtonDailyBonus", "wait 1");
            // The week's heroes not owned come with it.
            Assert.Equal(3, Fresh.Panel<UIWeekHero>(UIWeekHero.UIName).WeekHeroItems.Count);
            // The week-hero popup opens over the daily bonus and is closed first, so the bonus
            // rows can be tapped.
            Fresh.Do("tap UIRoot/UIPopup_weekhero/back");
            int gold = data.MainPlayer.gold;
            // A double tap on day 0's button pays 500 only once.
            Fresh.Do("tap UIRoot/UIPopup_dailybonus/loginreward_0/ButtonGet", "tap UIRoot/UIPopup_dailybonus/loginreward_0/ButtonGet");
            Assert.Equal(gold + 500, data.MainPlayer.gold);
            // Day 1 claimed on the same day gives no item 2. The saved loginReward then holds 2 in
            // the first slot only.
            Fresh.Do("tap UIRoot/UIPopup_dailybonus/loginreward_1/ButtonGet");
            Assert.Equal(0, data.GetItemCount(2));
            Assert.Equal(new[] { 2, 0, 0, 0, 0, 0, 0 }, data.loginReward.ToArray());

            // NextDay leaves the bonus popup open, so day 1 can now be claimed; two taps still
            // give a single item 2.
            NextDay(data);
            Fresh.Do("tap UIRoot/UIPopup_dailybonus/loginreward_1/ButtonGet", "tap UIRoot/UIPopup_dailybonus/loginreward_1/ButtonGet");
            Assert.Equal(1, data.GetItemCount(2));

            // three days claimed pay the accumulated 10000 gold once
            NextDay(data);
            // Claiming day 2 makes three days. The popup's own reward button then pays 10000 on
            // the first of two taps, and DailyRewardCount returns to 0.
            Fresh.Do("tap UIRoot/UIPopup_dailybonus/loginreward_2/ButtonGet");
            gold = data.MainPlayer.gold;
            Fresh.Do("tap UIRoot/UIPopup_dailybonus/ButtonReward", "tap UIRoot/UIPopup_dailybonus/ButtonReward");
            Assert.Equal(gold + 10000, data.MainPlayer.gold);
            Assert.Equal(0, data.DailyRewardCount);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void MissionRefreshIsRefusedWhenThePoolRunsOutAndANewDayDealsAgain()
    {
        Fresh.Run(() =>
        {
            PlayerData data = Fresh.Town();
            // Every pooled daily task not among the three dealt ids is finished, which leaves the
            // ad nothing new to deal.
            int[] shown = data.tasks.ConvertAll(t => t.taskId).ToArray();
            foreach (TaskData pooled in data.DailyTaskDataList.FindAll(t => System.Array.IndexOf(shown, t.taskId) < 0))
            {
                pooled.Finish();
            }
            // The ad tap shows the refusal text and leaves the dealt ids exactly as they were.
            Fresh.Do("tap UIRoot/UITown/ButtonDailyMission", "tap UIRoot/UIPopup_daily_mission/ButtonAd", "wait 1");
            Assert.Contains("No more missions to refresh today.", Fresh.Do("show"));
            Assert.Equal(shown, data.tasks.ConvertAll(t => t.taskId).ToArray());

            foreach (TaskData task in data.tasks)
            {
                task.Finish();
            }
            Fresh.Do("tap UIRoot/UIPopup_daily_mission/back", "tap UIRoot/UITown/ButtonDailyMission");
            // Claiming the all-finished reward stores 1 under PREFS_KEY_MISSION_REWARD.
            Fresh.Do("tap UIRoot/UIPopup_daily_mission/ButtonReward");
            Assert.Equal(1, PlayerPrefs.GetInt(GameDefine.PREFS_KEY_MISSION_REWARD));
            // With the save dated yesterday, CheckStartLoginReward is called directly. It returns
            // true, clears the completed count, leaves no task finished and sets the pref back to
            // 0.
            Yesterday(data);
            Assert.True(ProxyManager.playerDataProxy.CheckStartLoginReward());
            Assert.Equal(0, data.GetCompletedDailyTaskCount());
            Assert.True(data.tasks.TrueForAll(t => !t.IsFinished()));
            Assert.Equal(0, PlayerPrefs.GetInt(GameDefine.PREFS_KEY_MISSION_REWARD));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void GameEventsCountTowardTheirTasksByKindAndParam()
    {
        Fresh.Run(() =>
        {
            PlayerData data = Fresh.Town();
            TaskGameDataProxy proxy = ProxyManager.taskGameDataProxy;
            // The hand-built tasks keep the dealt taskIds while the test chooses their subType,
            // param and target. The proxy updates these very objects, which are read back through
            // best, sum and tied.
            TaskData best = new TaskData { taskId = data.tasks[0].taskId, subType = (int)Task_SubType.ScoreCount, taskTargetVal = 3000 };
            TaskData sum = new TaskData { taskId = data.tasks[1].taskId, subType = (int)Task_SubType.PerfectCount, taskTargetVal = 10 };
            TaskData tied = new TaskData { taskId = data.tasks[2].taskId, subType = (int)Task_SubType.Cottage, param = 1005, taskTargetVal = 1 };
            data.tasks[0] = best;
            data.tasks[1] = sum;
            data.tasks[2] = tied;

            // ScoreCount with true keeps the best value: 2000 then 1500 leaves 2000. PerfectCount
            // adds, giving 6. Cottage with param 1001 skips the task tied to 1005, which stays 0.
            // Since 2000 is below 3000, nothing is complete yet.
            proxy.TaskDataRefresh(Task_SubType.ScoreCount, 2000, true);
            proxy.TaskDataRefresh(Task_SubType.ScoreCount, 1500, true);
            proxy.TaskDataRefresh(Task_SubType.PerfectCount, 6);
            proxy.TaskDataRefresh(Task_SubType.Cottage, 1, true, 1001);
            Assert.Equal(new[] { 2000, 6, 0 }, new[] { best.taskVal, sum.taskVal, tied.taskVal });
            Assert.Equal(0, data.GetCompletedDailyTaskCount());

            // After this call, 6 + 6 = 12 reaches the target of 10, so sum becomes GOT. The 1005
            // event then completes tied, giving two completed tasks.
            proxy.TaskDataRefresh(Task_SubType.PerfectCount, 6);
            proxy.TaskDataRefresh(Task_SubType.Cottage, 1, true, 1005);
            proxy.TaskDataRefresh(Task_SubType.PerfectCount, 6);
            // The third PerfectCount call leaves sum at 12, so a GOT task takes no more. The
            // PerfectCount achievement counts all three calls: 6 × 3 = 18.
            Assert.Equal(12, sum.taskVal);
            Assert.Equal(TaskStatus.GOT, sum.status);
            Assert.Equal(TaskStatus.GOT, tied.status);
            Assert.Equal(2, data.GetCompletedDailyTaskCount());
            Assert.Equal(18, proxy.GetAchievements().Find(a => a.subType == (int)Task_SubType.PerfectCount).taskVal);

            // Each level won (BattleManager.EndBattle's calls) counts toward the table's "clear 3
            // levels" mission and "clear 5 levels" achievement; "clear a level missing at most 3
            // beats" is met by a level won with 3 misses, not 4 (each miss also sends LessMiss -1).
            TaskData clears = new TaskData(ProxyManager.taskProxy.GetTemplateById(100001));
            TaskData misses = new TaskData(ProxyManager.taskProxy.GetTemplateById(100007));
            data.tasks[0] = clears;
            data.tasks[1] = misses;
            for (int i = 0; i < 5; i++)
            {
                // Integer division makes MissTimes 4 for i = 0..3 and 3 for i = 4. The miss
                // mission therefore stays OPEN for four wins and is GOT on the fifth.
                BattleManager.GetSingleton().MissTimes = 4 - i / 4;
                proxy.TaskDataRefresh(Task_SubType.LessMiss, -1);
                proxy.TaskDataRefresh(Task_SubType.Cottage, 1, true, 1001);
                proxy.TaskDataRefresh(Task_SubType.HeroSpecify, 1, false, 101);
                Assert.Equal(i < 4 ? TaskStatus.OPEN : TaskStatus.GOT, misses.status);
            }
            // Five Cottage events are more than the three the level mission needs, and match the
            // five the first achievement needs.
            Assert.Equal(TaskStatus.GOT, clears.status);
            Assert.Equal(TaskStatus.GOT, proxy.GetAchievements()[0].status);
        });
    }

    [Fact]
    public void TheNewcomerGiftBagIsOfferedAfterTheTutorialAndOnARestartUntilItIsBought()
    {
        Fresh.Run(() =>
        {
            // The first run starts a new game from the main menu, confirms the welcome popup and
            // enters the first stage's first cottage from the map.
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3", "tap UIRoot/UIWelcome_popup/btnConfirm", "wait 1", "tap UIRoot/UITown/ButtonMap",
                "wait 2", "tap UIRoot/UIMap/mStages_0", "wait 2", "tap UIRoot/UIMap/mStages_0/mCottages_0");
            // The tutorial level, its dialogue tapped through.
            for (int i = 0; i < 150 && StateManager.GetSingleton().GetCurrentGAMESTATE() == GAMESTATE.GAME_STATE_BATTLE; i++)
            {
                // The loop stops when the game leaves battle or after 150 rounds, tapping the
                // dialogue panel once a second.
                Fresh.Do("wait 1", "tap UIRoot/UINpcTalking/DialogPanel");
            }
        });
        // Restarted before 1-1.
        Fresh.Again(() =>
        {
            // The gift bag is offered at start. Without ApproveNext the buy tap does not complete
            // the purchase.
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3", "tap UIRoot/UIBuyGiftBag/BuyBtn", "wait 1");
            Assert.False(ProxyManager.playerDataProxy.IsGotNewcommerGiftBag());
            // The next purchase is approved for shop template 401's product id, in lower case. The
            // same tap then marks the bag as got.
            Stores.StandInStore.ApproveNext(ProxyManager.shopDataProxy.GetTemplateById(401).ProductIdentifier.ToLower());
            Fresh.Do("tap UIRoot/UIBuyGiftBag/BuyBtn", "wait 1");
            Assert.True(ProxyManager.playerDataProxy.IsGotNewcommerGiftBag());
        });
        Fresh.Again(() =>
        {
            // After the purchase, a further restart does not open the gift bag panel.
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIBuyGiftBag.UIName));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void EveryFifthLossOfALevelOffersTheLevelGiftBag()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            GiftBagManager gifts = GiftBagManager.Instance;
            // Four deaths on 1001 and one on 1002 keep the panel closed, which shows the counts
            // are kept per level. The fifth death on 1001 opens the bag with its 30% OFF label.
            for (int i = 0; i < 4; i++)
            {
                gifts.SaveLevelDieCount(1001);
            }
            gifts.SaveLevelDieCount(1002);
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIBuyGiftBag.UIName));
            gifts.SaveLevelDieCount(1001);
            Assert.Contains("UIBuyGiftBag/lbl_discount: 30% OFF", Fresh.Do("show"));
        });
    }
}
