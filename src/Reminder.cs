/// <summary>
/// The beat reminder over the monsters' path (the tutorial countdown "atk_3" .. "atk_0"):
/// DefaultAction shows the cue named in param[0]; Attack shows the defence warning.
/// </summary>
public class Reminder : Actor
{
    public string AttackAnim = "def_0";

    public override bool SetState(EnumActorState _state, EnumActorSubState _subState = EnumActorSubState.None, bool forceSet = false, params object[] param)
    {
        base.SetState(_state, _subState, forceSet, param);
        switch (_state)
        {
            case EnumActorState.DefaultAction:
                if (param.Length > 0 && !string.IsNullOrEmpty((string)param[0]))
                {
                    mAnimation.SetAnimation((string)param[0], false, true);
                }
                break;
            case EnumActorState.Attack:
                mAnimation.SetAnimation(param.Length > 0 && !string.IsNullOrEmpty((string)param[0]) ? (string)param[0] : AttackAnim, false, true);
                break;
        }
        return true;
    }
}
