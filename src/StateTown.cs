/*
 * Town game state. Starting it loads the town through the loading manager, and ending it resets
 * the scene manager.
 */
using UnityEngine;

public class StateTown : BasicState
{
    /// <summary>
    /// Create sets this to the town state that ran it, so Instance stays null until Create has run.
    /// </summary>
    private static StateTown _instance;
    /// <summary>
    /// Create sets this, and elsewhere only SetStateCreated changes it. Because it is static, every
    /// town state shares it.
    /// </summary>
    private static bool mStateCreated = false;
    private Vector3 mCurCameraPos = new Vector3(10, 10, -2f);

    public StateTown() : base()
    {
        
    }

    public static StateTown Instance
    {
        get
        {
            return StateTown._instance;
        }
    }

    public void SetStateCreated(bool created)
    {
        StateTown.mStateCreated = created;
    }

    public override void Create()
    {
        StateTown.mStateCreated = true;

        StateTown._instance = this;

    }

    public override void Destroy()
    {
    }

    public override void Update()
    {
    }

    public override void StartState()
    {
        LoadingManager.GetSingleton().LoadTown(false);
    }

    public override void EndState()
    {
        ScenseManager.GetSingleton().Reset();
        
    }

    public override GAMESTATE State
    {
        get
        {
            return GAMESTATE.GAME_STATE_TOWN;
        }
    }

}
