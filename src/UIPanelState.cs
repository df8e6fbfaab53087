/// <summary>
/// Where a panel is in its open/close cycle; Opened once its open animations have run.
/// </summary>
public enum UIPanelState
{
    Closed,
    Opening,
    Opened,
}
