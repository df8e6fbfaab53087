/// <summary>
/// Where returning from a battle leads once the town has loaded (GameLoading).
/// </summary>
public enum BACK_TYPE
{
    TOWN,
    MAP_COTTAGE,
    MAP_COTTAGE_RESTART,
    MAP_COTTAGE_NEXT,
    NEXT_COTTAGE_GUIDE,
    INFINITE,
    INFINITE_EXIT,
    EVENT_ACTIVITY,
    EVENT_TV_ACTIVITIES,
}
