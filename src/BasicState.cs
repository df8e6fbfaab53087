/// <summary>
/// One state of the game's state machine; StateManager calls Create once, then StartState and
/// EndState on every switch, and Update each frame while the state is current.
/// </summary>
public abstract class BasicState
{
    public BasicState()
    {
    }

    public abstract void Create();

    public abstract void Destroy();

    public abstract void Update();

    public abstract void StartState();

    public abstract void EndState();

    public abstract GAMESTATE State
    {
        get;
    }
}
