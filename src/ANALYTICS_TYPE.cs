/// <summary>
/// Analytics back ends as bit flags; AnalyticsManager keeps the open ones in one mask.
/// </summary>
[System.Flags]
public enum ANALYTICS_TYPE
{
    TALKINGDATA = 1,
    GA = 2,
    MITAVIO = 4,
    APPSFLYBER = 8,
}
