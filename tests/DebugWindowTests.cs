/*
 * Runs the game twice. On the default platform the debug window is absent and a touch inside its
 * area does nothing. With UNITY_PLATFORM set to WindowsPlayer the window is drawn, and its buttons
 * set gold, switch the difficulty, and pass the current level.
 */
using System;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// The debug window, off on phones, seen and pressed on the desktop.
/// </summary>
public class DebugWindowTests
{
    // Screen points (y up) inside the window's buttons: Easy/Hard's OK, Money:, Pass1.
    const string TouchOk = "touch 240 643", TouchMoney = "touch 270 528", TouchPass = "touch 70 528";

    [Fact]
    public void TheDebugWindowIsOffOnPhonesAndItsButtonsActOnTheDesktop()
    {
        Fresh.Run(() =>
        {
            // This first run leaves UNITY_PLATFORM unset; the touch at the Money point leaves gold
            // at 0.
            PlayerData data = Fresh.Town();
            Fresh.Do(TouchMoney);
            Assert.DoesNotContain("[GUI]", Fresh.Do("show"));
            Assert.Equal(0, data.MainPlayer.gold);
        });

        // Process-wide, and read when the new domain starts, so it is set between the two runs and
        // cleared in finally.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", RuntimePlatform.WindowsPlayer.ToString());
        try
        {
            Fresh.Run(() =>
            {
                PlayerData data = Fresh.Town();
                Assert.Contains("[GUI]\n  window (10, 10, 700, 300): Debug", Fresh.Do("show"));
                Fresh.Do(TouchMoney, TouchOk);
                // After Money and then the Easy/Hard OK, gold is 10000000 and the label reads
                // Hard.
                Assert.Equal(10000000, data.MainPlayer.gold);
                Assert.Contains("label (10, 85, 700, 300): Hard", Fresh.Do("show"));
                // The second OK comes before the map, and the level is entered after it; the
                // record read below is on EASY.
                Fresh.Do(TouchOk, "tap UIRoot/UITown/ButtonMap", "wait 2", "tap UIRoot/UIMap/mStages_1", "wait 2",
                    "tap UIRoot/UIMap/mStages_1/mCottages_0", "wait 2", "tap UIRoot/UITarget_plot/enter", "wait 6", TouchPass, "wait 3");
                // Pass1 records a high score of 1000000 on 1001, finishes every task and sends the
                // success analytics event.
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
