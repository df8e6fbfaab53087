/// <summary>
/// The kind of play a battle is entered for; Common loads a cottage.
/// </summary>
public enum BattleMode
{
    Common,
    UnLimited,
    Activity,
}
