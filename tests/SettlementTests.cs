/*
 * Plays chapter 1 levels through Play, which follows the map to a cottage, sets
 * BattleController.HandOfGod to the wanted result, waits for the level to end and closes the
 * revive popup on a loss. The tests then check the settlement panels against the hero's
 * BattleData, the save and the map. They cover a won level's labels, loot, stars and unlocks; a
 * lost level's fail panel and replay; level 1002's first-win rewards and that they don't repeat;
 * and the screenshot panel. Tests that need earlier progress change the proxies or the save before
 * playing.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// A level finished from the map, its settlement, the screenshot. A level is won
/// with the battle's own hand of god (the debug window's auto-play), lost by not playing.
/// </summary>
public class SettlementTests
{
    /// <summary>
    /// Map, chapter 1, its cottage at that place, enter; then plays it to the settlement.
    /// </summary>
    static void Play(int cottage, bool win)
    {
        // cottage picks child mCottages_<cottage> of stage 1. The tests below treat 0 as level 1-1
        // (1001) and 1 as 1002.
        Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 2", "tap UIRoot/UIMap/mStages_1", "wait 2",
            "tap UIRoot/UIMap/mStages_1/mCottages_" + cottage, "wait 2", "tap UIRoot/UITarget_plot/enter", "wait 6");
        // HandOfGod is set only after the level has loaded, and the 45 s wait lets the level end
        // either way.
        BattleController.GetSingleton().HandOfGod = win;
        Fresh.Do("wait 45");
        if (!win)
        {
            // A lost level offers a revive first, and closing it leads to the fail settlement.
            Fresh.Do("tap UIRoot/UIRevive_popup/ButtonClose", "wait 3");
        }
    }

    [Fact]
    public void WonLevelSettlesWithItsResultLootAndStarsUnlocksTheNextAndGoesBack()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            // Every goblin drops its energy potion, so the level has loot.
            ProxyManager.monsterDataProxy.GetTemplateById(102).DropRatio = 100;
            int gold = ProxyManager.playerDataProxy.mPlayer.gold;
            Play(0, true);

            UISettlement settlement = Fresh.Panel<UISettlement>(UISettlement.UIName);
            Assert.True(UIPanelManager.Instance.IsUIOpened(UISettlement.UIName));
            BattleData data = OperateManager.GetSingleton().GetHero().GetBattleData();
            // Gold gained is measured against the amount read before Play and must match the
            // settlement's LabelGold.
            int won = ProxyManager.playerDataProxy.mPlayer.gold - gold;
            Assert.True(data.perfect > 0 && won > 0 && data.lootItems.Count == 1);
            string shown = Fresh.Do("show");
            Assert.Contains("UISettlement/perfect: " + data.perfect + "\n", shown);
            Assert.Contains("UISettlement/good: " + data.good + "\n", shown);
            Assert.Contains("UISettlement/miss: 0\n", shown);
            Assert.Contains("UISettlement/maxCombo: " + data.maxCombo + "\n", shown);
            // Score and record both show point / 100; for example, 123400 points read 1234. Record
            // equals score on this first play.
            Assert.Contains("UISettlement/score: " + data.point / 100 + "\n", shown);
            Assert.Contains("UISettlement/record: " + data.point / 100 + "\n", shown);
            Assert.Contains("UISettlement/LabelGold: " + won + "\n", shown);
            // The loot is shown and in the bag.
            int loot = data.lootItems[0].count;
            Assert.Contains("UISettlement/RewardItemList_0/LabelCount: " + loot + "\n", shown);
            // The loot count on the settlement equals the bag's count of item 2.
            Assert.Equal(loot, ProxyManager.bagDataProxy.GetItemCount(2));
            // Three stars: every task met, kept and shown lit.
            Assert.All(ProxyManager.cottageGameDataProxy.GetCottageData(DIFFICULTY_MODE.EASY, 1001).task, t => Assert.True(t > 0));
            Assert.All(settlement.task, t => Assert.Equal(Color.white, t.icon.color));

            // Remove ads: the store answers unpaid, the ads stay.
            Fresh.Do("tap UIRoot/UISettlement/ButtonNoAd", "wait 1", "tap UIRoot/UISecondConfirm/btnConfirm", "wait 1");
            // No ApproveNext is made, so the store does not complete the purchase: NoAds stays 0
            // and the button stays shown.
            Assert.Equal(0, PlayerDataPrefs.GetSingleton().GetPlayerData().NoAds);
            Assert.True(settlement.ButtonNoAd.gameObject.activeSelf);

            Fresh.Do("tap UIRoot/UISettlement/btn_back", "wait 5");
            Assert.Equal(GAMESTATE.GAME_STATE_TOWN, StateManager.GetSingleton().GetCurrentGAMESTATE());
            UIMap map = Fresh.Panel<UIMap>(UIMap.UIName);
            Assert.True(UIPanelManager.Instance.IsUIOpened(UIMap.UIName));
            // Winning 1-1 unlocks cottage 1 of stage 1, while cottage 2 stays locked.
            Assert.False(map.mStages[1].mCottages[1].ObjLock.activeSelf);
            Assert.True(map.mStages[1].mCottages[2].ObjLock.activeSelf);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void LostLevelShowsTheFailSettlementAndReplayStartsItAgain()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            Play(0, false);
            // Losing opens only the fail panel, which shows five misses. Level 1002 has no saved
            // data, so it was not unlocked.
            Assert.True(UIPanelManager.Instance.IsUIOpened(UISettlement.FailUIName));
            Assert.False(UIPanelManager.Instance.IsUIOpened(UISettlement.UIName));
            Assert.Contains("UISettlement_fail/miss: 5\n", Fresh.Do("show"));
            Assert.Null(ProxyManager.cottageGameDataProxy.GetCottageData(DIFFICULTY_MODE.EASY, 1002));

            // Replay: back through the map to the same level's brief, and into the level again.
            Fresh.Do("tap UIRoot/UISettlement_fail/btn_replay", "wait 5");
            Assert.Contains("UITarget_plot/LabelStage: 1-1\n", Fresh.Do("show"));
            Fresh.Do("tap UIRoot/UITarget_plot/enter", "wait 8");
            Assert.Equal(GAMESTATE.GAME_STATE_BATTLE, StateManager.GetSingleton().GetCurrentGAMESTATE());
            // The replayed level is again 1001, and its scene is active.
            Assert.Equal(1001, ProxyManager.cottageGameDataProxy.CottageID);
            Assert.True(BattleManager.GetSingleton().isScenseActive());
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void FirstWinOfLevel1002GivesItsThreeRewardsOnce()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            // Level 1002 is unlocked in the proxy so Play(1) can enter it without first winning
            // 1001.
            ProxyManager.cottageGameDataProxy.UnlockCottage(DIFFICULTY_MODE.EASY, 1002);
            Play(1, true);
            // Its score task is met by play too: three stars.
            Assert.All(ProxyManager.cottageGameDataProxy.GetCottageData(DIFFICULTY_MODE.EASY, 1002).task, t => Assert.True(t > 0));
            int gold = ProxyManager.playerDataProxy.mPlayer.gold;
            // The rewards appear one popup at a time in this order. Each is checked a second after
            // the previous tap and then taken with GetGiftBtn.
            string[] rewards = { "New hero", "X1000", "X2" };
            foreach (string reward in rewards)
            {
                Fresh.Do("wait 1");
                Assert.Contains(reward, Fresh.Do("show"));
                Fresh.Do("tap UIRoot/UIAchievementReward/GetGiftBtn");
            }
            Fresh.Do("wait 2");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIAchievementReward.UIName));
            // After the three popups, hero 301 is owned, gold has risen by 1000 and the bag holds
            // two of item 16.
            Assert.True(ProxyManager.heroGameDataProxy.Exist(301, true));
            Assert.Equal(gold + 1000, ProxyManager.playerDataProxy.mPlayer.gold);
            Assert.Equal(2, ProxyManager.bagDataProxy.GetItemCount(16));

            Fresh.Do("tap UIRoot/UISettlement/btn_back", "wait 5");
            // A second win of 1002 opens the settlement but no reward popup, and item 16 stays at
            // 2.
            Play(1, true);
            Fresh.Do("wait 3");
            Assert.True(UIPanelManager.Instance.IsUIOpened(UISettlement.UIName));
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIAchievementReward.UIName));
            Assert.Equal(2, ProxyManager.bagDataProxy.GetItemCount(16));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void ScreenshotOpensTheGradeAndClosesBackToTheSettlement()
    {
        Fresh.Run(() =>
        {
            // Three levels already passed with every star.
            for (int id = 1002; id <= 1004; id++)
            {
                // Levels 1002 to 1004 are added to the easy save with highScore 100 and all three
                // tasks met, before Fresh.Town and the play.
                CottageData passed = new CottageData(id) { highScore = 100, task = new[] { 1, 1, 1 } };
                PlayerDataPrefs.GetSingleton().GetPlayerData().CottageDataEasy.Add(passed);
            }
            Fresh.Town();
            Play(0, true);
            UISettlement settlement = Fresh.Panel<UISettlement>(UISettlement.UIName);
            // The capture opens without the share info panel. It holds a screenshot texture, hides
            // the settlement's main panel and leaves IsFacebookShare true.
            Fresh.Do("tap UIRoot/UISettlement/ButtonCaptureScreenshot", "wait 1");
            UICapture capture = Fresh.Panel<UICapture>(UICapture.UIName);
            Assert.True(UIPanelManager.Instance.IsUIOpened(UICapture.UIName));
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIShareInfo.UIName));
            Assert.NotNull(capture.displayPanelScreenShot.mainTexture);
            // Twelve stars of 100 points: grade C.
            Assert.Equal("share_C", capture.spr_grade.spriteName);
            Assert.False(settlement.MainPanel.activeSelf);
            Assert.True(ProxyManager.playerDataProxy.IsFacebookShare());

            // Closing the capture shows the main panel, the capture button and the remove-ads
            // button again.
            Fresh.Do("tap UIRoot/UICapture/ButtonClose", "wait 1");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UICapture.UIName));
            Assert.True(settlement.MainPanel.activeSelf && settlement.ButtonCaptureScreenshot.gameObject.activeSelf);
            Assert.True(settlement.ButtonNoAd.gameObject.activeSelf);

            // Once ads are removed, the remove-ads button stays hidden after a screenshot.
            PlayerDataPrefs.GetSingleton().GetPlayerData().NoAds = 1;
            // A second capture and close with NoAds set to 1 brings the main panel back but keeps
            // ButtonNoAd hidden.
            Fresh.Do("tap UIRoot/UISettlement/ButtonCaptureScreenshot", "wait 1", "tap UIRoot/UICapture/ButtonClose", "wait 1");
            Assert.True(settlement.MainPanel.activeSelf);
            Assert.False(settlement.ButtonNoAd.gameObject.activeSelf);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }
}
