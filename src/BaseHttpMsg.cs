/// <summary>
/// Base of the server messages HttpNetManager keeps, one per MsgType (GetHttpMessage makes them);
/// Destroy is called when the manager goes, for a message to let go of what it holds.
/// </summary>
public class BaseHttpMsg
{
    public virtual void Destroy()
    {
    }
}
