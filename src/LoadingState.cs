/// <summary>
/// Progress of a BasicLoading; StartLoading waits until the loader is set to Loading_Start.
/// </summary>
public enum LoadingState
{
    LoadingState_None,
    LoadingState_Loading_Start,
}
