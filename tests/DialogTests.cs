/*
 * Checks the game's popups in the map and the town: a locked level's confirm, the item reward
 * confirm, the rate-us popup, and the loading screen. It also checks that the map's mask hides
 * while a popup has focus and shows again once the popup closes. Other tests play a win up to the
 * settlement to check the one-time rating request, and follow the endless entry to the map and the
 * endless level.
 */
using UnityEngine;
using Xunit;

public class DialogTests
{
    [Fact]
    public void ConfirmsCloseUnderTheirOwnNamesAndTheMaskFollowsTheFocus()
    {
        Fresh.Run(() =>
        {
            Fresh.LevelsPassed(0);
            Fresh.Town();
            Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 2");
            UIMap map = UIMap.GetSingleton();
            // mCottages_3 is locked after LevelsPassed, so the tap opens UIConfirm instead of a
            // brief, and the map's mask turns off under it.
            Fresh.Do("tap UIRoot/UIMap/mStages_1", "wait 1", "tap UIRoot/UIMap/mStages_1/mCottages_3", "wait 1");
            Assert.Contains("UIConfirm/desc: Clear this level first: 1-3", Fresh.Do("show"));
            Assert.False(map.m_objMask.activeSelf);
            Fresh.Do("tap UIRoot/UIConfirm/btnConfirm", "wait 1");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIConfirm.UIName));
            Assert.True(map.m_objMask.activeSelf);

            // Called directly, with a text id, the reward kind "COIN" and an amount, to build the
            // reward line.
            UIUtility.ShowItemConfirm(TEXT_DEFINES.ID.describe_03, "COIN", 500);
            Fresh.Do("wait 1");
            Assert.Contains("UIItemConfirm/desc: You got 500 gold!", Fresh.Do("show"));
            Fresh.Do("tap UIRoot/UIItemConfirm/btnOk", "wait 1");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIConfirm.UIItemName));
            // Adding an item as a reward also raises the item confirm, this time naming the item.
            ProxyManager.bagDataProxy.AddItemByReward(4, 1);
            Assert.Contains("UIItemConfirm/desc: You got Gold Magnet!", Fresh.Do("wait 1", "show"));
            Fresh.Do("tap UIRoot/UIItemConfirm/btnOk", "wait 1");

            // PopUpRateUs returns true when it opens the popup.
            Assert.True(Utility.PopUpRateUs());
            Fresh.Do("wait 1");
            Assert.Contains("UIRateus/desc: Enjoying the game? Please rate us!", Fresh.Do("show"));
            Fresh.Do("tap UIRoot/UIRateus/btnConfirm", "wait 1");
            // After rating, only these three panels are open, in this order, and the mask is back
            // on the map.
            Assert.Equal(new[] { "UITitle", "UITown", "UIMap" }, UIPanelManager.Instance.GetOpenedUI().ConvertAll(p => p.GetUIName()).ToArray());
            Assert.True(map.m_objMask.activeSelf);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void AWinAsksForARatingOnceThenTheSettlementGoesBack()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            // This win is the third counted one.
            ProxyManager.playerDataProxy.PlayerSuccessCountForRateUs = 2;
            Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 2", "tap UIRoot/UIMap/mStages_1", "wait 2",
                "tap UIRoot/UIMap/mStages_1/mCottages_0", "wait 2", "tap UIRoot/UITarget_plot/enter", "wait 6");
            // The test relies on the level ending within the 45-second wait with HandOfGod set.
            BattleController.GetSingleton().HandOfGod = true;
            Fresh.Do("wait 45", "tap UIRoot/UISettlement/btn_back", "wait 1");
            Assert.True(UIPanelManager.Instance.IsUIOpened(UIConfirm.UIRATEUSName));
            // Closing the popup and pressing back again goes to town with no second request, and
            // the map opens.
            Fresh.Do("tap UIRoot/UIRateus/ButtonClose", "wait 1", "tap UIRoot/UISettlement/btn_back", "wait 5");
            Assert.Equal(GAMESTATE.GAME_STATE_TOWN, StateManager.GetSingleton().GetCurrentGAMESTATE());
            Assert.True(UIPanelManager.Instance.IsUIOpened(UIMap.UIName));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void LoadingScreenShowsWhileTheTownLoads()
    {
        Fresh.Run(() =>
        {
            // No wait follows the tap, so the loading panel is still there to read; three seconds
            // later it is gone.
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame");
            Assert.Equal("Loading...", GameObject.Find("UIRoot/UILoading").GetComponent<UILoading>().Text.text);
            Fresh.Do("wait 3");
            Assert.Null(GameObject.Find("UIRoot/UILoading"));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TheTownsEndlessEntryOpensTheModesScreenWhichLeadsToTheMapAndTheEndlessLevel()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            // Back on UIPlot closes it; Common opens the map; UnLimited sets the battle mode and
            // opens UIPlot_popup.
            Fresh.Do("tap UIRoot/UITown/ButtonInfinite", "wait 1", "tap UIRoot/UIPlot/mBack", "wait 1");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIPlot.UIName));
            Fresh.Do("tap UIRoot/UITown/ButtonInfinite", "wait 1", "tap UIRoot/UIPlot/Common", "wait 1");
            Assert.True(UIPanelManager.Instance.IsUIOpened(UIMap.UIName));
            Fresh.Do("tap UIRoot/UIMap/mBack", "wait 1", "tap UIRoot/UIPlot/UnLimited", "wait 1");
            Assert.Equal(BattleMode.UnLimited, BattleManager.GetSingleton().GetBattleMode());
            Fresh.Do("tap UIRoot/UIPlot_popup/btnEnter", "wait 5");
            // Entering from that popup loads the endless level's id and puts the battle in the
            // Infinite state.
            Assert.Equal(GameDefine.INFINITE_COTTAGE_ID, ProxyManager.cottageGameDataProxy.CottageID);
            Assert.Equal(BattleState.Infinite, BattleManager.GetSingleton().GetBattleState());
            Assert.Empty(EngineLoop.Exceptions);
        });
    }
}
