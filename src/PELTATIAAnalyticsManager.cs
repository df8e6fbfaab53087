using UnityEngine;

/// <summary>
/// Player order analytics; events are written to the log.
/// </summary>
public class PELTATIAAnalyticsManager
{
    private static PELTATIAAnalyticsManager _instance;

    public static PELTATIAAnalyticsManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new PELTATIAAnalyticsManager();
        }
        return _instance;
    }

    public void OnPostPlayerOrderStart(string orderId)
    {
        Debug.Log("Analytics: order start " + orderId);
    }
}
