using System;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 26: the debug window, off on phones, acting on the desktop.
/// </summary>
public class DebugWindowTests
{
    [Fact]
    public void TheDebugWindowIsOffOnPhonesAndItsGoldAndPassButtonsActOnTheDesktop()
    {
        Fresh.Run(() =>
        {
            PlayerData data = Fresh.Town();
            GUI.Press("Money:");
            Fresh.Do("wait 0.1");
            Assert.False(DebugInfoWindow.GetInstance().DebugOverlay);
            Assert.Equal(0, data.MainPlayer.gold);
        });

        Environment.SetEnvironmentVariable("UNITY_PLATFORM", RuntimePlatform.WindowsPlayer.ToString());
        try
        {
            Fresh.Run(() =>
            {
                PlayerData data = Fresh.Town();
                GUI.Press("Money:");
                Fresh.Do("wait 0.1");
                Assert.Equal(10000000, data.MainPlayer.gold);

                ProxyManager.cottageGameDataProxy.CottageID = 1001;
                StateManager.GetSingleton().SetNextState(GAMESTATE.GAME_STATE_BATTLE);
                Fresh.Do("wait 8");
                GUI.Press("Pass1");
                Fresh.Do("wait 3");
                Assert.Equal(1000000, ProxyManager.cottageGameDataProxy.GetCottageData(DIFFICULTY_MODE.EASY, 1001).highScore);
                Assert.True(data.tasks.TrueForAll(t => t.IsFinished()));
                Assert.Contains("design:NormalLevels:Result:Success", GameAnalytics.SentEvents);
                Assert.Empty(EngineLoop.Exceptions);
            });
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        }
    }
}
