using GameAnalyticsSDK;
using Spine.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// Game events reach the analytics SDK; Spine events reach the battle (EventAnalyzer).
/// </summary>
public class AnalyticsTests
{
    [Fact]
    public void GameAndSpineEventsReachTheirTargets()
    {
        Fresh.Run(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
            Assert.Contains("design:GuideTutorial1:Process:Step_Welcome", GameAnalytics.SentEvents);

            // in a level, an event keyed on the hero's animation reaches the battle controller
            ProxyManager.cottageGameDataProxy.CottageID = 1001;
            StateManager.GetSingleton().SetNextState(GAMESTATE.GAME_STATE_BATTLE);
            Fresh.Do("wait 8");
            Spine.Animation playing = OperateManager.GetSingleton().GetHero().GetComponent<SkeletonAnimation>().AnimationState.GetCurrent(0).Animation;
            playing.Events.Add(new Spine.Event(0.1f, new Spine.EventData(EventAnalyzer.EVENT_ATTACK_BREAK + ":attack")));
            Fresh.Do("wait 1.5");
            Assert.True(BattleController.GetSingleton().AllowActionBreak);
            Assert.Equal("attack", DebugInfoWindow.GetInstance().DebugString);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }
}
