/*
 * Battle game state. Starting it asks the loading manager to load the battle. Ending it stops
 * every one-shot sound immediately, but only if a one-shot list exists. It then resets the scene
 * manager, turns off the battle controller's event listener and releases battle resources.
 */
using UnityEngine;

public class StateBattle : BasicState
{
    public StateBattle() : base()
    {
    }

    public override void Create()
    {
    }

    public override void Destroy()
    {
    }

    public override void Update()
    {
    }

    public override void StartState()
    {
        LoadingManager.GetSingleton().LoadBattle(false);
    }

    public override void EndState()
    {
        if (FMODAudioPlayer.SharedInstance().OneShotList != null)
        {
            FMODAudioPlayer.SharedInstance().OneShotList.StopAll(FMOD.Studio.STOP_MODE.IMMEDIATE);
        }

        ScenseManager.GetSingleton().Reset();
        BattleController.GetSingleton().SetEventListener(false);
        BattleManager.GetSingleton().ReleasBattleReousrce();
    }

    public override GAMESTATE State
    {
        get
        {
            return GAMESTATE.GAME_STATE_BATTLE;
        }
    }
}
