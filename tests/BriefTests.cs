/*
 * Plays the level brief (UIBattleEnterPop) through typed taps in a fresh game and checks the
 * results in the save and the proxies. The first test covers a boost slot: a failed gold unlock, a
 * paid unlock, choosing a boost, the ad button and entering the battle. The second checks that a
 * music level's brief pauses the town music for about a second. Each test sets up its save with
 * Fresh.LevelsPassed before Fresh.Town, because Town starts the game from that save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BriefTests
{
    [Fact]
    public void SlotsUnlockWithGoldTakeAnItemAndEnterStartsTheBattle()
    {
        Fresh.Run(() =>
        {
            // 1000 gold is below what the slot costs, so the first confirm cannot pay and opens
            // the shop instead.
            Fresh.LevelsPassed(1000);
            // Two of item 4 go into the bag, so the later counts can show when the boost is
            // actually taken.
            ProxyManager.bagDataProxy.AddItem(4, 2);
            Fresh.Town();
            Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 2");
            // After LevelsPassed, mCottages_1 of chapter 1 is the open level 1002, which the
            // asserts after entering confirm.
            Fresh.Do("tap UIRoot/UIMap/mStages_1", "wait 1", "tap UIRoot/UIMap/mStages_1/mCottages_1", "wait 1");
            UIBattleEnterPop brief = Fresh.Panel<UIBattleEnterPop>(UIBattleEnterPop.UIName);
            PlayerData pd = PlayerDataPrefs.GetSingleton().GetPlayerData();

            Fresh.Do("tap UIRoot/UITarget_plot/items_1/btn", "wait 1");
            Assert.Contains("UISecondConfirm/desc: Unlock this slot?", Fresh.Do("show"));
            Fresh.Do("tap UIRoot/UISecondConfirm/btnConfirm", "wait 1");
            // The failed unlock leaves gold and the lock unchanged; brief slot index 1 is the
            // player's item slot 0.
            Assert.Equal(1000, ProxyManager.playerDataProxy.mPlayer.gold);
            Assert.True(brief.items[1].mLocked);
            Assert.False(pd.IsUnlockItemSlot(0));

            Assert.True(UIPanelManager.Instance.IsUIOpened("UIShop"));
            UIPanelManager.Instance.CloseUI("UIShop");
            ProxyManager.playerDataProxy.mPlayer.gold = 3000;
            Fresh.Do("tap UIRoot/UITarget_plot/items_1/btn", "wait 1", "tap UIRoot/UISecondConfirm/btnConfirm", "wait 1");
            // 3000 gold in and 500 left after the unlock shows the slot costs 2500.
            Assert.Equal(500, ProxyManager.playerDataProxy.mPlayer.gold);
            Assert.False(brief.items[1].mLocked);
            Assert.True(pd.IsUnlockItemSlot(0));

            Fresh.Do("tap UIRoot/UITarget_plot/items_1/btn", "wait 1", "tap UIRoot/UIItemChoose/items_0/btn",
                "tap UIRoot/UIItemChoose/btnConfirm", "wait 1");
            Assert.Contains("UITarget_plot/items_1/nameLabel: Gold Magnet", Fresh.Do("show"));
            Assert.Equal(4, brief.items[1].mID);
            // Choosing the boost only places it in the slot; the bag still holds both.
            Assert.Equal(2, ProxyManager.bagDataProxy.GetItemCount(4));

            Fresh.Do("tap UIRoot/UITarget_plot/ButtonAd", "wait 1");
            Assert.True(UIBattleEnterPop.UseInviciable);
            // The ad button sets the static invincibility flag and hides itself, so it can be used
            // once per brief.
            Assert.False(brief.ButtonAd.gameObject.activeSelf);

            Fresh.Do("tap UIRoot/UITarget_plot/enter");
            // Entering is checked with no wait: the state switch and the play count happen at once
            // on the tap.
            Assert.Equal(GAMESTATE.GAME_STATE_BATTLE, StateManager.GetSingleton().GetCurrentGAMESTATE());
            Assert.NotNull(GameObject.Find("FightingLoading"));
            Assert.Equal(1002, ProxyManager.cottageGameDataProxy.CottageID);
            Assert.Equal(1, pd.CottageDataEasy.Find(c => c.cottageID == 1002).playCount);
            // The chosen boost is taken from the bag as the level loads, and is in effect there.
            Fresh.Do("wait 3");
            // The bag drops from 2 to 1, and CottageItem holds exactly one entry, the boost's id
            // 4.
            Assert.Equal(1, ProxyManager.bagDataProxy.GetItemCount(4));
            Assert.Equal(4, ProxyManager.bagDataProxy.CottageItem.Single().Id);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void AMusicLevelsBriefPausesTheTownMusicForItsJingle()
    {
        Fresh.Run(() =>
        {
            Fresh.LevelsPassed(0);
            Fresh.Town();
            // 1006 is unlocked after Town, so the map built on the next tap shows it as
            // mCottages_5.
            ProxyManager.cottageGameDataProxy.UnlockCottage(DIFFICULTY_MODE.EASY, 1006);
            Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 2", "tap UIRoot/UIMap/mStages_1", "wait 1",
                "tap UIRoot/UIMap/mStages_1/mCottages_5", "wait 0.5");
            string shown = Fresh.Do("show");
            Assert.Contains("UITarget_plot/LabelStage: 1-?", shown);
            Assert.Contains("UITarget_plot/PanelMusicCottage/task_2/desc: Reach a combo of 12.", shown);
            // Checked straight after the brief opens; after one more second the town music plays
            // again.
            Assert.True(TownMusicPaused());
            Fresh.Do("wait 1");
            Assert.False(TownMusicPaused());
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    /// <summary>
    /// Reads the paused flag of the first FMOD instance whose path is the town music event, so that
    /// event must have a live instance.
    /// </summary>
    static bool TownMusicPaused()
    {
        bool paused;
        FMODUnity.RuntimeManager.Instances.Find(e => e.Path == "event:/Music/hometown").getPaused(out paused);
        return paused;
    }
}
