/*
 * End-to-end battle tests: each runs inside Fresh.Run, drives the game with text commands through
 * Fresh.Do (tap a UI path, wait game seconds, touch or drag at screen points, show to print UI
 * state as text) and asserts on manager singletons and on what show prints. EnterLevel goes from
 * Fresh.Town through OpenLevel's map taps into a level. Front, Touch and Pass then act on
 * whichever monster is at the front, with Touch timing its press against BeatManager.BeatTime.
 * Polling loops step in 0.1 s waits up to a cap, so a stuck game ends the loop instead of hanging
 * the test. Every test closes by asserting EngineLoop.Exceptions is empty.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// A level loads and starts, its beats are judged, the hero is hurt and
/// revived or gives up, a battle pauses, the tutorial level, the cameras.
/// </summary>
public class BattleTests
{
    /// <summary>
    /// The town past the tutorial (Fresh.Town) with the levels before this one
    /// passed, then map, chapter 1, the level, its brief's enter.
    /// </summary>
    static void EnterLevel(int cottage)
    {
        Fresh.Town();
        OpenLevel(cottage);
    }

    /// <summary>
    /// Unlocks the cottage on EASY, then taps into chapter 1 (mStages_1) on the map. The cottage
    /// button index is cottage % 1000 - 1, so 1001 taps mCottages_0 and 1005 taps mCottages_4. Last
    /// comes the brief's enter.
    /// </summary>
    static void OpenLevel(int cottage)
    {
        ProxyManager.cottageGameDataProxy.UnlockCottage(DIFFICULTY_MODE.EASY, cottage);
        Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 2", "tap UIRoot/UIMap/mStages_1", "wait 2",
            "tap UIRoot/UIMap/mStages_1/mCottages_" + (cottage % 1000 - 1), "wait 2", "tap UIRoot/UITarget_plot/enter", "wait 1");
    }

    static Hero Hero()
    {
        return OperateManager.GetSingleton().GetHero();
    }

    /// <summary>
    /// Polls in 0.1 s steps, at most 100 times (10 s of game time), for a front monster, then
    /// asserts one exists, so callers get a monster or a failed test.
    /// </summary>
    static Monster Front()
    {
        for (int i = 0; i < 100 && EnemyManager.GetSingleton().GetFrontMonster() == null; i++)
        {
            Fresh.Do("wait 0.1");
        }
        Assert.NotNull(EnemyManager.GetSingleton().GetFrontMonster());
        return EnemyManager.GetSingleton().GetFrontMonster();
    }

    static void Wait(float seconds)
    {
        // A beat time already reached gives zero or less, and then no wait is sent, so the touch
        // goes at once. The invariant culture writes 0.25 rather than 0,25 whatever the machine's
        // culture is.
        if (seconds > 0)
        {
            Fresh.Do("wait " + seconds.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// A touch landing offset seconds after the front monster's beat (the press is read the frame
    /// after the line), on the side its beat asks for or on the other side. Returns what `show` prints.
    /// </summary>
    static string Touch(float offset, bool wrongSide = false)
    {
        Monster front = Front();
        // Example: HitTime 12, BeatTime 11.5, offset -0.05 and a FrameTime of 0.02 give a wait of
        // 0.43 s. The press is then read at beat time 11.95, which is 0.05 s before the hit.
        Wait(front.HitTime + offset - BeatManager.GetSingleton().BeatTime - EngineLoop.FrameTime);
        // Attack beats want the right side (x 1000), all others the left (x 300), and wrongSide
        // flips that through the !=. For example, a Defence beat with wrongSide true touches at
        // 1000.
        bool right = (front.BeatType == BeatType.Attack) != wrongSide;
        Fresh.Do(right ? "touch 1000 375" : "touch 300 375");
        // The show text is taken at once after the press, and that is where callers look for
        // ':perfect' or ':good'.
        return Fresh.Do("show");
    }

    /// <summary>
    /// Lets the front monster's beat go by untouched.
    /// </summary>
    static void Pass()
    {
        // Waits up to 100 × 0.1 s for the front monster to change. Unlike Front, it asserts
        // nothing if the same monster is still there at the end.
        Monster front = Front();
        for (int i = 0; i < 100 && EnemyManager.GetSingleton().GetFrontMonster() == front; i++)
        {
            Fresh.Do("wait 0.1");
        }
    }

    static void WaitForPanel(string name)
    {
        // Polls up to 300 times, which is 30 s of game time, and the assert message names the
        // panel that never opened.
        for (int i = 0; i < 300 && !UIPanelManager.Instance.IsUIOpened(name); i++)
        {
            Fresh.Do("wait 0.1");
        }
        Assert.True(UIPanelManager.Instance.IsUIOpened(name), name);
    }

    [Fact]
    public void ALevelEnteredFromTheTownLoadsAndStarts()
    {
        Fresh.Run(() =>
        {
            // 1001 is the level labelled 1-1. Right after entering it is Ready with 2 level beats
            // and a hero of 5 hp, and 2 s later it is Normal with the HUD up.
            EnterLevel(1001);
            Assert.Equal(GAMESTATE.GAME_STATE_BATTLE, StateManager.GetSingleton().GetCurrentGAMESTATE());
            Assert.Equal(BattleState.Ready, BattleManager.GetSingleton().GetBattleState());
            Assert.Equal(2, BeatManager.GetSingleton().CurrentLevelBeat.Count);
            Assert.Equal(5, Hero().mActorInfor.mHp);
            string shown = Fresh.Do("wait 2", "show");
            Assert.Contains("[UIBattle]", shown);
            Assert.Contains("UIBattle/hp: 5", shown);
            Assert.Equal(BattleState.Normal, BattleManager.GetSingleton().GetBattleState());
            Assert.Contains("UIClapperBoard/LabelLevel: 1-1", Fresh.Do("wait 1", "show"));
            Assert.Equal(101, Front().mTemplate.Type);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TouchesOnTheBeatAreJudgedWithComboScoreAndGold()
    {
        Fresh.Run(() =>
        {
            EnterLevel(1001);
            // Offsets of ±0.2 s still hit, since the combo reaches 4 after these four touches,
            // while -0.05 is judged perfect and 0.2 good.
            Assert.Contains(":perfect", Touch(-0.05f));
            Touch(0.06f);
            Assert.Contains(":good", Touch(0.2f));
            Touch(-0.2f);
            Assert.Equal(4, Hero().GetBattleData().combo);
            // Trace of what follows: this pass, the too-early touch and the wrong-side touch make
            // three misses, taking hp from 5 to 2. The closing Touch(0) hits, so the combo
            // restarts at 1 while maxCombo keeps 4, and the hits total 5 = 3 perfect + 2 good.
            Pass();
            // Too early, then on the wrong side: neither hits, both beats strike the hero.
            Touch(-0.4f);
            Pass();
            Touch(0, true);
            Pass();
            Touch(0);
            BattleData data = Hero().GetBattleData();
            Assert.Equal(new[] { 3, 2, 3 }, new[] { data.perfect, data.good, data.miss });
            Assert.Equal(1, data.combo);
            Assert.Equal(4, data.maxCombo);
            string shown = Fresh.Do("wait 1", "show");
            // These figures fit 10 points for a perfect and 5 for a good: 3×10 + 2×5 = 40 here,
            // just as 16 perfects give 160 in the boost test.
            Assert.Contains("UIBattle/score: 40", shown);
            Assert.Contains("UIBattle/gold: 25", shown);
            Assert.Contains("UIBattle/hp: 2", shown);
            Assert.Equal(3, BattleManager.GetSingleton().PerfectTimes);
            Assert.Equal(2, BattleManager.GetSingleton().GoodTimes);
            // Four more hits on top of a combo of 1 give the 5 that the combo label shows.
            for (int i = 0; i < 4; i++)
            {
                Touch(0);
            }
            Assert.Contains("UIBattle/comboLabel: 5", Fresh.Do("show"));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void AHerosGoldTalentRaisesTheGoldOfSomeKills()
    {
        Fresh.Run(() =>
        {
            // The hero bought (shop) and chosen: 3 kills in 10 bring 120% gold.
            ProxyManager.heroGameDataProxy.AddHero(201);
            ProxyManager.heroGameDataProxy.SetMainHero(ProxyManager.heroGameDataProxy.SearchHero(201));
            // Seeds Unity's random generator so the kills the talent raises are the same on each
            // run.
            Random.InitState(1);
            EnterLevel(1001);
            // Each time, the battle shows the talent's icon, named until it hides.
            TalentActiveItem talent = UIBattleMain.GetSingleton().talentItem;
            int shown = 0;
            for (int i = 0; i < 16; i++)
            {
                Touch(0);
                if (talent.gameObject.activeSelf)
                {
                    shown++;
                    Assert.Equal("buff_02", talent.TalentStrName);
                    Assert.Equal("buff_02", talent.SpriteTalentIcon.spriteName);
                }
            }
            Assert.NotEqual(0, shown);
            // Plain gold of the level's monsters (5 and 8) is 95.
            Fresh.Do("wait 1");
            // GoldCountInGame is divided by 100 to compare with whole gold. A result of 96 needs
            // at least one raised kill over the plain 95, and 114 is 95 × 1.2, which is every kill
            // raised.
            int gold = BattleManager.GetSingleton().GoldCountInGame / 100;
            Assert.InRange(gold, 96, 114);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TheGoodToPerfectBoostTurnsGoodsIntoPerfectsWithTheirScore()
    {
        Fresh.Run(() =>
        {
            // Gives one of item 6. The taps then open the brief's first boost slot, pick the
            // chooser's items_2 and confirm before entering 1-1.
            ProxyManager.bagDataProxy.AddItem(6, 1);
            Fresh.Town();
            Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 2", "tap UIRoot/UIMap/mStages_1", "wait 2",
                "tap UIRoot/UIMap/mStages_1/mCottages_0", "wait 2", "tap UIRoot/UITarget_plot/items_0/btn", "wait 1",
                "tap UIRoot/UIItemChoose/items_2/btn", "tap UIRoot/UIItemChoose/btnConfirm", "wait 1",
                "tap UIRoot/UITarget_plot/enter", "wait 1");
            for (int i = 0; i < 16; i++)
            {
                // The first four touches land 0.2 s late, which the combo test judges good, and
                // the other twelve land on time.
                Touch(i < 4 ? 0.2f : 0);
            }
            // A touch while the finishing chain plays is refused: the level still settles.
            Fresh.Do("wait 0.3", "touch 300 375");
            WaitForPanel(UISettlement.UIName);
            // 12 perfects and 4 goods settle as 16 perfects, scored as such.
            string shown = Fresh.Do("show");
            // Each expected line ends in \n, so that 'perfect: 16' cannot match a longer number
            // such as 'perfect: 160'.
            Assert.Contains("UISettlement/perfect: 16\n", shown);
            Assert.Contains("UISettlement/good: 0\n", shown);
            Assert.Contains("UISettlement/score: 160\n", shown);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void MissesHurtTheHeroUntilTheRevivePanelThenAnAdRevivesAndGivingUpFails()
    {
        Fresh.Run(() =>
        {
            // One pass costs one hp. The remaining beats, left unanswered, bring hp to 0, and then
            // the revive panel opens with time stopped.
            EnterLevel(1001);
            Pass();
            Assert.Contains("UIBattle/hp: 4", Fresh.Do("show"));
            WaitForPanel(UIRevivePop.UIName);
            Assert.Contains("UIBattle/hp: 0", Fresh.Do("show"));
            Assert.Equal(0, Time.timeScale);
            // The ad revive restores the full 5 hp and resumes play. Nothing is touched
            // afterwards, so a second revive panel follows, and closing it ends the battle in
            // failure.
            Fresh.Do("tap UIRoot/UIRevive_popup/ButtonAd", "wait 4");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIRevivePop.UIName));
            Assert.Contains("UIBattle/hp: 5", Fresh.Do("show"));
            Assert.Equal(BattleState.Normal, BattleManager.GetSingleton().GetBattleState());

            WaitForPanel(UIRevivePop.UIName);
            Fresh.Do("tap UIRoot/UIRevive_popup/ButtonClose", "wait 3");
            Assert.Equal(EnumActorState.Over, Hero().mState.State);
            Assert.Equal(BattleState.End, BattleManager.GetSingleton().GetBattleState());
            Assert.True(UIPanelManager.Instance.IsUIOpened(UISettlement.FailUIName));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TheBriefsInvincibilityAdSparesTheHeroForOneLevel()
    {
        Fresh.Run(() =>
        {
            // A hero with a chance-to-spare talent of its own is spared every time too.
            ProxyManager.heroGameDataProxy.AddHero(401);
            ProxyManager.heroGameDataProxy.SetMainHero(ProxyManager.heroGameDataProxy.SearchHero(401));
            Random.InitState(1);
            Fresh.Town();
            Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 2", "tap UIRoot/UIMap/mStages_1", "wait 2",
                "tap UIRoot/UIMap/mStages_1/mCottages_0", "wait 2", "tap UIRoot/UITarget_plot/ButtonAd", "wait 1",
                "tap UIRoot/UITarget_plot/enter", "wait 1");
            for (int i = 0; i < 3; i++)
            {
                Pass();
            }
            Assert.Equal(8, Hero().mActorInfor.mHp);
            Assert.False(UIBattleEnterPop.UseInviciable);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void ReviveByGoldNeedsTheGoldAndByItemNeedsTheItem()
    {
        Fresh.Run(() =>
        {
            EnterLevel(1001);
            WaitForPanel(UIRevivePop.UIName);
            // With the revive panel up, the pause button opens no pause panel. Buying with the
            // gold held at this point fails: hp stays 0 and the panel stays open.
            Fresh.Do("tap UIRoot/UIBattle/pauseButton", "tap UIRoot/UIRevive_popup/powerbuy", "wait 1");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIPause.UIName));
            Assert.Equal(0, Hero().mActorInfor.mHp);
            Assert.True(UIPanelManager.Instance.IsUIOpened(UIRevivePop.UIName));

            // After this GoldChange the same buy succeeds, leaving 700 gold. The item revive
            // afterwards uses up the one REVIVE item and leaves gold untouched.
            ProxyManager.playerDataProxy.GoldChange(-1000, "Test");
            Fresh.Do("tap UIRoot/UIRevive_popup/powerbuy", "wait 1");
            Assert.Equal(5, Hero().mActorInfor.mHp);
            Assert.Equal(700, ProxyManager.playerDataProxy.mPlayer.gold);

            ProxyManager.bagDataProxy.AddItem((int)ITEM_TYPE.REVIVE, 1);
            WaitForPanel(UIRevivePop.UIName);
            Fresh.Do("tap UIRoot/UIRevive_popup/poweruse", "wait 1");
            Assert.Equal(5, Hero().mActorInfor.mHp);
            Assert.Equal(0, ProxyManager.bagDataProxy.GetItemCount((int)ITEM_TYPE.REVIVE));
            Assert.Equal(700, ProxyManager.playerDataProxy.mPlayer.gold);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TheBossSkillsTireItAndFreezeTheHeroUntilThreeTouchesBreakTheIce()
    {
        Fresh.Run(() =>
        {
            // 1005 taps mCottages_4. The loop records each battle state once, in order, while the
            // camera effect is on, and counts BossAppear only once the appear animation is active.
            EnterLevel(1005);
            // The boss appears first, each step with its tint (its ink, then the darkness), then the fight.
            List<BattleState> tinted = new List<BattleState>();
            CameraEffect effect = CameraManager.GetSingleton().mCameraEffect;
            for (int i = 0; i < 100 && EnemyManager.GetSingleton().GetFrontMonster() == null; i++)
            {
                BattleState state = BattleManager.GetSingleton().GetBattleState();
                if (effect.enabled && !tinted.Contains(state) && (state != BattleState.BossAppear || UIBattleMain.GetSingleton().bossAppearAnim.activeSelf))
                {
                    tinted.Add(state);
                }
                Fresh.Do("wait 0.1");
            }
            Assert.Equal(new List<BattleState> { BattleState.Blind, BattleState.BossAppear }, tinted);
            Assert.Equal(BattleState.Boss, BattleManager.GetSingleton().GetBattleState());
            Assert.False(effect.enabled);
            Monster boss = Front();
            // 0.6 s after it comes forward the boss is weak and its beat is a Defence one,
            // answered on the left. Letting it pass freezes the hero and costs 1 hp.
            Fresh.Do("wait 0.6");
            Assert.Equal(EnumActorState.Weak, boss.mState.State);
            Assert.Equal(BeatType.Defence, boss.BeatType);
            Pass();
            BattleController controller = BattleController.GetSingleton();
            Assert.True(controller.IceFreezeVisible);
            // Two right-side touches leave the ice in place and the third breaks it. None of the
            // three counts as a perfect or good.
            Fresh.Do("touch 1000 375", "touch 1000 375");
            Assert.True(controller.IceFreezeVisible);
            Assert.Equal(4, Hero().mActorInfor.mHp);
            Fresh.Do("touch 1000 375");
            Assert.False(controller.IceFreezeVisible);
            Assert.Equal(0, Hero().GetBattleData().perfect + Hero().GetBattleData().good);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TowerDefenceMissesHurtTheGuardedActor()
    {
        Fresh.Run(() =>
        {
            // A hero of 7 hp (1-2's reward): the HUD shows the guarded actor's 5 from the start and after a revive.
            ProxyManager.heroGameDataProxy.AddHero(301);
            ProxyManager.heroGameDataProxy.SetMainHero(ProxyManager.heroGameDataProxy.SearchHero(301));
            EnterLevel(1003);
            Assert.Contains("UIBattle/hp: 5", Fresh.Do("show"));
            // Two passes take the guarded actor from 5 to 3 hp while the hero keeps its 7.
            TDActor guarded = TDActorManager.GetSingleton().GetMainTDActor();
            Assert.True(guarded.gameObject.activeInHierarchy);
            Pass();
            Pass();
            Assert.Equal(3, guarded.mActorInfor.mHp);
            Assert.Equal(7, Hero().mActorInfor.mHp);
            Assert.Contains("UIBattle/hp: 3", Fresh.Do("show"));
            WaitForPanel(UIRevivePop.UIName);
            Assert.Contains("UIBattle/hp: 5", Fresh.Do("tap UIRoot/UIRevive_popup/ButtonAd", "wait 4", "show"));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void ABattlePausesAndResumes()
    {
        Fresh.Run(() =>
        {
            EnterLevel(1001);
            // Paused and resumed before play begins, the level still starts.
            Assert.Equal(BattleState.Ready, BattleManager.GetSingleton().GetBattleState());
            Fresh.Do("tap UIRoot/UIBattle/pauseButton", "tap UIRoot/UIPause/ButtonResume", "wait 4");
            Front();
            Fresh.Do("tap UIRoot/UIBattle/pauseButton");
            Assert.Contains("[UIPause]", Fresh.Do("show"));
            // BeatTime stays fixed through 5 s of paused waiting and no miss is counted. After
            // resume and 4 s it runs on, with timeScale back at 1.
            float beat = BeatManager.GetSingleton().BeatTime;
            Fresh.Do("wait 5");
            Assert.Equal(beat, BeatManager.GetSingleton().BeatTime);
            Assert.Equal(0, Hero().GetBattleData().miss);
            Fresh.Do("tap UIRoot/UIPause/ButtonResume", "wait 4");
            Assert.False(UIPanelManager.Instance.IsUIOpened(UIPause.UIName));
            Assert.Equal(1, Time.timeScale);
            Assert.True(BeatManager.GetSingleton().BeatTime > beat);
            Assert.Equal(BattleState.Normal, BattleManager.GetSingleton().GetBattleState());
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TheTutorialLevelStepsThroughItsDialogueAndItsEndFreesTheTownCamera()
    {
        Fresh.Run(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3", "tap UIRoot/UIWelcome_popup/btnConfirm");
            Transform camera = CameraManager.GetSingleton().mForeCamera.mCameraA.transform;
            // Before the tutorial level the town camera ignores this drag, so x stays 0.
            Fresh.Do("drag 800 300 400 300", "wait 1");
            Assert.Equal(0, camera.position.x);
            Fresh.Do("tap UIRoot/UITown/ButtonMap", "wait 2", "tap UIRoot/UIMap/mStages_0", "wait 2", "tap UIRoot/UIMap/mStages_0/mCottages_0", "wait 1");
            // The first line waits for its arrow: a tap as it shows goes unheard.
            for (int i = 0; i < 50 && !UIPanelManager.Instance.IsUIOpened(UINpcTalking.UIName); i++)
            {
                Fresh.Do("wait 0.1");
            }
            Fresh.Do("tap UIRoot/UINpcTalking/DialogPanel");
            // Text maps the line back to its tutorial number. Seeing 03 after the tap shows the
            // first line was not skipped.
            Assert.Equal("03", Text(UINpcTalking.GetSingleton().content.text));
            List<string> said = new List<string>();
            bool attackMaskShown = false;
            // Runs for up to 120 s while still in battle. Each time a line shows its arrow, its
            // number is recorded and the panel is tapped on, and the attack guide's right-hand
            // mask is noted if it ever shows.
            for (int i = 0; i < 1200 && StateManager.GetSingleton().GetCurrentGAMESTATE() == GAMESTATE.GAME_STATE_BATTLE; i++)
            {
                Fresh.Do("wait 0.1");
                attackMaskShown |= UIGuideGamePlay.IsInitialized() && UIGuideGamePlay.GetSingleton().TweenerRight.gameObject.activeInHierarchy;
                UINpcTalking talk = UINpcTalking.GetSingleton();
                if (talk != null && talk.isActiveAndEnabled && talk.ArrowHint.activeInHierarchy)
                {
                    said.Add(Text(talk.content.text));
                    Fresh.Do("tap UIRoot/UINpcTalking/DialogPanel");
                }
            }
            Assert.Equal(new[] { "03", "04", "06", "07", "06", "07", "08" }, said);
            // The attack guide shows its mask on the right.
            Assert.True(attackMaskShown);
            Assert.Equal(GAMESTATE.GAME_STATE_TOWN, StateManager.GetSingleton().GetCurrentGAMESTATE());
            Assert.Equal(GUIDE_STEP.STEP_5, PlayerGuideManager.GetSingleton().GetGuideFlowStep());
            Assert.True(PlayerDataPrefs.GetSingleton().GetPlayerData().GuideCottageOnce);

            // The guide's next steps: 1-1's brief (its boost chooser closed), in, and back out.
            Fresh.Do("wait 3", "tap UIRoot/UIMap/mStages_1/mCottages_0", "wait 2", "tap UIRoot/UITarget_plot/items_0/btn", "wait 1",
                "tap UIRoot/UIItemChoose/btnClose", "wait 1", "tap UIRoot/UITarget_plot/enter", "wait 4",
                "tap UIRoot/UIBattle/pauseButton", "tap UIRoot/UIPause/ButtonQuit", "wait 3", "tap UIRoot/UIMap/mBack", "wait 1");
            Fresh.Do("drag 800 300 400 300", "wait 1");
            // The same 400-pixel drag that did nothing before the tutorial level now carries the
            // camera to 60, as in the camera test.
            Assert.Equal(60, camera.position.x, 1);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    /// <summary>
    /// The tutorial text a line shows, by its number.
    /// </summary>
    static string Text(string shown)
    {
        // Compares the shown text with each tutorial string from TEXT_DEFINES. Text that matches
        // none comes back as is, so a failed assert prints it.
        foreach (string n in new[] { "03", "04", "06", "07", "08" })
        {
            if (Utility.GetString((TEXT_DEFINES.ID)System.Enum.Parse(typeof(TEXT_DEFINES.ID), "IDC_tutorial_" + n)) == shown)
            {
                return n;
            }
        }
        return shown;
    }

    [Fact]
    public void TheTownCameraDragsAndTheBattleCameraScrolls()
    {
        Fresh.Run(() =>
        {
            Fresh.Town();
            Transform camera = CameraManager.GetSingleton().mForeCamera.mCameraA.transform;
            // A 400-pixel drag to the left moves the camera to x 20 at once and on to 60 within 1
            // s. Assert.Equal with precision 1 compares to one decimal place.
            Fresh.Do("drag 800 300 400 300");
            Assert.Equal(20, camera.position.x, 1);
            Fresh.Do("wait 1");
            Assert.Equal(60, camera.position.x, 1);
            // Dragging 900 pixels back to the right returns the camera to x 0.
            Fresh.Do("drag 400 300 1300 300", "wait 1");
            Assert.Equal(0, camera.position.x, 1);

            OpenLevel(1001);
            Fresh.Do("wait 2");
            // In the level the camera is in its move state and advances FORE_SPEED per second, so
            // 2 s add 2 × FORE_SPEED, and pausing holds it still.
            Assert.Equal(CameraState.CameraState_Move, CameraManager.GetSingleton().GetCameraState());
            float x = camera.position.x;
            Fresh.Do("wait 2");
            Assert.Equal(x + 2 * CameraManager.FORE_SPEED, camera.position.x, 1);
            x = camera.position.x;
            Fresh.Do("tap UIRoot/UIBattle/pauseButton", "wait 1");
            Assert.Equal(x, camera.position.x, 1);
            Assert.Empty(EngineLoop.Exceptions);
        });
    }
}
