// Stand-in for the GameAnalytics SDK, the analytics service: reports each design event.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName, float eventValue) =>
            Engine.Report("GameAnalytics: " + eventName);
    }
}
