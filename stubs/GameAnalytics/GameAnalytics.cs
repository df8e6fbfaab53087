// Stands in for the GameAnalytics SDK (namespace GameAnalyticsSDK): each event sent is written to the
// log and kept in SentEvents, in order, for tests to read. Nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class GameAnalytics
    {
        // Stand-in only: the events sent so far, e.g. "design:<eventName>".
        public static readonly List<string> SentEvents = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            SentEvents.Add("design:" + eventName);
            Debug.Log("GameAnalytics: design event " + eventName);
        }
    }
}
