/// <summary>
/// The game's top-level states, one BasicState each in StateManager.
/// </summary>
public enum GAMESTATE
{
    GAME_STATE_NONE,
    GAME_STATE_LOGO,
    GAME_STATE_TOWN,
    GAME_STATE_BATTLE,
}
