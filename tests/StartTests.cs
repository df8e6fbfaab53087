/*
 * Starts a fresh game, taps the start screen, and checks that the town state and panel are active,
 * the main panel is gone and the map UI is already loaded.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TapStartLoadsTheTownWithTheMapPreloaded()
    {
        Fresh.Run(() =>
        {
            Assert.Contains("UIMain/btnStart/btnText: Tap to start", Fresh.Do("show"));
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Assert.Equal(GAMESTATE.GAME_STATE_TOWN, StateManager.GetSingleton().GetCurrentGAMESTATE());
            string shown = Fresh.Do("show");
            Assert.Contains("[UITown]", shown);
            Assert.DoesNotContain("[UIMain]", shown);
            Assert.NotNull(UIPanelManager.Instance.GetUI(UIMap.UIName));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }
}
