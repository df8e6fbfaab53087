/*
 * Logo game state with no behaviour: every lifecycle hook is empty and it only reports
 * GAME_STATE_LOGO as its state.
 */
using UnityEngine;

public class StateLogo : BasicState
{

    public StateLogo()
        : base()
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

    }

    public override void EndState()
    {

    }

    public override GAMESTATE State
    {
        get
        {
            return GAMESTATE.GAME_STATE_LOGO;
        }
    }
}
