/*
 * Cottage selection panel. Each wired enter button stores a cottage ID from 1 to 4 in the cottage
 * data proxy, then asks the state manager to switch to the battle state.
 */
using UnityEngine;

public class UICottageSelect : UIPanelBase
{
    public const string UIName = "UICottageSelect";
    public UIButton btn_EnterBattle;
    public UIButton btn_EnterBattle1;
    public UIButton btn_EnterBattle2;
    public UIButton btn_EnterBattle3;
    public UIButton btn_EnterBattle4;
    public UIButton btn_Lock;

    public override string GetUIName()
    {
        return UIName;
    }

    // Use this for initialization
    void Start()
    {
        // Buttons map in order: btn_EnterBattle gives 1, btn_EnterBattle1 gives 2,
        // btn_EnterBattle2 gives 3 and btn_EnterBattle3 gives 4. Every field used here must be
        // assigned in the prefab, or Start throws.
        EventDelegate.Add(btn_EnterBattle.onClick, OnClickEnter);
        EventDelegate.Add(btn_EnterBattle1.onClick, OnClickEnter1);
        EventDelegate.Add(btn_EnterBattle2.onClick, OnClickEnter2);
        EventDelegate.Add(btn_EnterBattle3.onClick, OnClickEnter3);
        EventDelegate.Add(btn_Lock.onClick, OnClickLock);
    }

    void OnClickEnter()
    {
        // The ID is written before SetNextState, so it is already set when the state change is
        // requested.
        ProxyManager.cottageGameDataProxy.CottageID = 1;
        StateManager.GetSingleton().SetNextState(GAMESTATE.GAME_STATE_BATTLE);
    }

    void OnClickEnter1()
    {
        ProxyManager.cottageGameDataProxy.CottageID = 2;
        StateManager.GetSingleton().SetNextState(GAMESTATE.GAME_STATE_BATTLE);
    }

    void OnClickEnter2()
    {
        ProxyManager.cottageGameDataProxy.CottageID = 3;
        StateManager.GetSingleton().SetNextState(GAMESTATE.GAME_STATE_BATTLE);
    }

    void OnClickEnter3()
    {
        ProxyManager.cottageGameDataProxy.CottageID = 4;
        StateManager.GetSingleton().SetNextState(GAMESTATE.GAME_STATE_BATTLE);
    }

    void OnClickLock()
    {

    }
}
