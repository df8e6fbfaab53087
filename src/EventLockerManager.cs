/// <summary>
/// Keeps which lockable UI events are open; everything starts open, a tutorial closes some and
/// opens them again.
/// </summary>
public class EventLockerManager
{
    private static EventLockerManager _instance;

    /// <summary>
    /// The mask of open events.
    /// </summary>
    public EVENT_ID Event = EVENT_ID.ALL;

    public static EventLockerManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new EventLockerManager();
        }
        return _instance;
    }

    public void Close(EVENT_ID events)
    {
        Event &= ~events;
    }

    public void Open(EVENT_ID events)
    {
        Event |= events;
    }

    public void OpenAll()
    {
        Event = EVENT_ID.ALL;
    }

    /// <summary>
    /// True when every event of the mask is open.
    /// </summary>
    public bool IsOpen(EVENT_ID events)
    {
        return (Event & events) == events;
    }
}
