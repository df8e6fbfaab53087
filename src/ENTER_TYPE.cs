/// <summary>
/// How a special (endless or event) cottage was entered; it picks the BACK_TYPE of the return.
/// </summary>
public enum ENTER_TYPE
{
    INFINITE,
    EVENT_LATEST_ACTIVITY,
    EVENT_TV_ACITIVITIES,
}
