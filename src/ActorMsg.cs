/// <summary>
/// Messages handed to Actor.SendMessage / CustomUpdate.
/// </summary>
public enum ActorMsg
{
    ActorMsg_StartMove,
    ActorMsg_OperateSuccess,
    ActorMsg_AttackSuccess,
    ActorMsg_PerfectGet,
    ActorMsg_GoodGet,
    ActorMsg_MissGet,
    ActorMsg_Combo,
    ActorMsg_ComboClear,
    ActorMsg_PointGet,
    ActorMsg_GoldGet,
}

/// <summary>
/// Kind of actor; the Actor base class reports None.
/// </summary>
public enum ActorType
{
    None,
    Hero,
    Soldier,
}

/// <summary>
/// Bit flags: Actor.SetFlag ORs each one into mFlag, so set flags add up.
/// </summary>
[System.Flags]
public enum ActorFlag
{
    None = 0,
    FirstAttack = 1,
}
