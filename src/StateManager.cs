/*
 * Keeps a lazily made singleton holding the logo, town and battle states, each filed under its own
 * State value. A requested switch waits in mNextState until Update applies it, then Update ticks
 * whichever state is current, so a new state gets its first Update in the frame it starts.
 */
using System.Collections.Generic;

/// <summary>
/// Holds one state per GAMESTATE; SetNextState only records the request, and the switch happens at
/// the next Update (driven by DriverManager): EndState of the old state, Create (first time only)
/// and StartState of the new one.
/// </summary>
public class StateManager
{
    private static StateManager _instance;

    private Dictionary<GAMESTATE, BasicState> mStates = new Dictionary<GAMESTATE, BasicState>();
    private List<GAMESTATE> mCreated = new List<GAMESTATE>();
    private BasicState mCurrentState = null;
    private GAMESTATE mNextState = GAMESTATE.GAME_STATE_NONE;

    public static StateManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new StateManager();
        }
        return _instance;
    }

    public StateManager()
    {
        AddState(new StateLogo());
        AddState(new StateTown());
        AddState(new StateBattle());
    }

    private void AddState(BasicState state)
    {
        mStates[state.State] = state;
    }

    public void SetNextState(GAMESTATE state)
    {
        // Only the last request made before Update counts.
        mNextState = state;
    }

    public GAMESTATE GetCurrentGAMESTATE()
    {
        if (mCurrentState == null)
        {
            return GAMESTATE.GAME_STATE_NONE;
        }
        return mCurrentState.State;
    }

    public void Update()
    {
        if (mNextState != GAMESTATE.GAME_STATE_NONE)
        {
            GAMESTATE next = mNextState;
            // Cleared before the switch, so a request made inside EndState or StartState is kept
            // for the next Update.
            mNextState = GAMESTATE.GAME_STATE_NONE;
            ChangeState(next);
        }

        if (mCurrentState != null)
        {
            mCurrentState.Update();
        }
    }

    private void ChangeState(GAMESTATE next)
    {
        BasicState state;
        if (!mStates.TryGetValue(next, out state))
        {
            // An unregistered state drops the request, and the current state keeps running without
            // EndState.
            return;
        }

        if (mCurrentState != null)
        {
            mCurrentState.EndState();
        }

        mCurrentState = state;
        // Create runs once per state. Re-entering a state, even the current one, calls EndState
        // and then only StartState.
        if (!mCreated.Contains(next))
        {
            mCreated.Add(next);
            state.Create();
        }
        state.StartState();
    }
}
