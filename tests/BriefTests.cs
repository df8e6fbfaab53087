using UnityEngine;
using Xunit;

public class BriefTests
{
    [Fact]
    public void SlotsUnlockWithGoldTakeAnItemAndEnterStartsTheBattle()
    {
        Fresh.Run(() =>
        {
            PastGuide.Set(1000);
            ProxyManager.bagDataProxy.AddItem(4, 2);
            PastGuide.ToMap();
            Fresh.Do("tap UIRoot/UIMap/mStages_1", "wait 1", "tap UIRoot/UIMap/mStages_1/mCottages_1", "wait 1");
            UIBattleEnterPop brief = Fresh.Panel<UIBattleEnterPop>(UIBattleEnterPop.UIName);
            PlayerData pd = PlayerDataPrefs.GetSingleton().GetPlayerData();

            Fresh.Do("tap UIRoot/UITarget_plot/items_1/btn", "wait 1");
            Assert.Contains("UISecondConfirm/desc: Unlock this slot?", Fresh.Do("show"));
            Fresh.Do("tap UIRoot/UISecondConfirm/btnConfirm", "wait 1");
            Assert.Equal(1000, ProxyManager.playerDataProxy.mPlayer.gold);
            Assert.True(brief.items[1].mLocked);
            Assert.False(pd.IsUnlockItemSlot(0));

            ProxyManager.playerDataProxy.mPlayer.gold = 3000;
            UIPanelManager.Instance.CloseUI("UIShop");
            Fresh.Do("tap UIRoot/UITarget_plot/items_1/btn", "wait 1", "tap UIRoot/UISecondConfirm/btnConfirm", "wait 1");
            Assert.Equal(500, ProxyManager.playerDataProxy.mPlayer.gold);
            Assert.False(brief.items[1].mLocked);
            Assert.True(pd.IsUnlockItemSlot(0));

            Fresh.Do("tap UIRoot/UITarget_plot/items_1/btn", "wait 1", "tap UIRoot/UIItemChoose/items_0/btn",
                "tap UIRoot/UIItemChoose/btnConfirm", "wait 1");
            Assert.Contains("UITarget_plot/items_1/nameLabel: Gold Magnet", Fresh.Do("show"));
            Assert.Equal(4, brief.items[1].mID);

            Fresh.Do("tap UIRoot/UITarget_plot/ButtonAd", "wait 1");
            Assert.True(UIBattleEnterPop.UseInviciable);
            Assert.False(brief.ButtonAd.gameObject.activeSelf);

            Fresh.Do("tap UIRoot/UITarget_plot/enter");
            Assert.Equal(GAMESTATE.GAME_STATE_BATTLE, StateManager.GetSingleton().GetCurrentGAMESTATE());
            Assert.NotNull(GameObject.Find("FightingLoading"));
            Assert.Equal(1002, ProxyManager.cottageGameDataProxy.CottageID);
            Assert.Equal(1, pd.CottageDataEasy.Find(c => c.cottageID == 1002).playCount);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }
}
