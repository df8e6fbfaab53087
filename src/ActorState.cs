/// <summary>
/// An actor's state and sub-state (a skill in progress); action states are the player's moves.
/// </summary>
public class ActorState
{
    public EnumActorState State = EnumActorState.None;
    public EnumActorSubState SubState = EnumActorSubState.None;

    public static bool IsStateAction(EnumActorState state)
    {
        switch (state)
        {
            case EnumActorState.Attack:
            case EnumActorState.Defence:
            case EnumActorState.DefenceSuccess:
            case EnumActorState.AntiAttack:
                return true;
        }
        return false;
    }

    public bool IsActionState()
    {
        return IsStateAction(State);
    }
}
