/*
 * Reacts to Spine animation events by splitting each event name at its first colon into a type and
 * a parameter. Depending on the type, it plays a sound, ends the battle, freezes the boss or
 * allows an attack break. ProcessSpineEvent is an extension method on Actor and reads its state
 * from several singleton managers. The static GameOver flag ensures that hero freeze events lead
 * to a single EndBattle call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EventAnalyzer
{
    public static bool GameOver = false;

    public static void ProcessSpineEvent(this Actor act, Spine.Event evt)
    {
        string fullEvent = evt.Data.Name;
        // Only the first colon splits, so "Event_Afx:a:b" gives type "Event_Afx" and parameter
        // "a:b"; a name without a colon is logged and ignored.
        int index = fullEvent.IndexOf(":");
        if (index<0)
        {
            UnityEngine.Debug.LogError("invaild format");
            return;
        }
        string type = fullEvent.Substring(0, index);
        string param = fullEvent.Substring(index+1);
        // Types with no matching case pass through the switch with no effect.
        switch (type)
        {
            case EVENT_TYPE_HERO:
                if(param == "xiaoguai_laohu_dead")
                {
                    break;
                }

                // GameOver is set true only here, so later freeze2 events do not end the battle
                // again, though the sound below still plays for them.
                if(param == PARAM_FREEZE && !GameOver)
                {
                    GameOver = true;
                    OperateManager.GetSingleton().GetHero().PauseAnimation();
                    BattleManager.GetSingleton().EndBattle();
                }
                FMODAudioPlayer.SharedInstance().PlaySoundEffect(OperateManager.GetSingleton().GetHero().GetEventAfxName(param));
                break;
            case EVENT_TYPE_BOSS:
                Monster monster = EnemyManager.GetSingleton().GetBoss();
                if (monster != null)
                {
                    UnityEngine.Debug.LogError("-------boss event---------------eventParam:"+param+","+ monster.GetEventAfxName(param));

                    FMODAudioPlayer.SharedInstance().PlaySoundEffect(monster.GetEventAfxName(param));
                }
                break;
            case EVENT_TYPE_TD:
                TDActor td = TDActorManager.GetSingleton().GetMainTDActor();
                if(td != null)
                {
                    FMODAudioPlayer.SharedInstance().PlaySoundEffect(td.GetEventAfxName(param));
                }
                break;
            case "Event_Combo":
                break;
            case EVENT_ATTACK_BREAK:
                // Needs a DebugInfoWindow to have run Awake, since GetInstance otherwise returns
                // null and this line throws.
                DebugInfoWindow.GetInstance().DebugString = string.Empty;
                DebugInfoWindow.GetInstance().DebugString = param;

                BattleController.GetSingleton().AllowActionBreak = true;
                break;
            case EVENT_TYPE_COMMON:
                if(param == "freeze")
                {
                    Monster boss = EnemyManager.GetSingleton().GetBoss();
                    if (boss != null)
                    {
                        boss.DeadFreeze();
                    }
                }
                break;
        }

    }

    public const string EVENT_TYPE_HERO = "Event_Afx";
    public const string EVENT_TYPE_BOSS = "Event_Afx2";
    public const string EVENT_TYPE_TD = "Event_Afx3";
    public const string EVENT_TYPE_COMMON = "Event_Common";
    public const string EVENT_TYPE_COMMON2 = "Event_Common2";
    public const string EVENT_ATTACK_BREAK = "Event_Break";
    public const string PARAM_FREEZE = "freeze2";
    static Dictionary<string,int> aks;
}
