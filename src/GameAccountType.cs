/// <summary>
/// Kind of social account linked to the player; Non means none is linked.
/// </summary>
public enum GameAccountType
{
    Non = 0,
    Facebook = 1,
}
