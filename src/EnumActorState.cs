public enum EnumActorState
{
    None,
    Prepare,
    Idle,
    Appear,
    Run,
    Attack,
    Defence,
    DefenceSuccess,
    AntiAttack,
    Injure,
    Dying,
    Dead,
    Over,
    Jump,
    Stiff,
    Weak,
    Action,
    DefaultAction,
    Runback,
    LastOneHitEnd,
    TDAppear,
    TDMoveComplete,
    IdleCity,
    RunCity,
}

public enum EnumActorSubState
{
    None,
}

/// <summary>
/// The loop an actor falls back to after an action: standing or walking.
/// </summary>
public enum CONTINUOUS_ACTION
{
    IDLE,
    WALK,
}
