// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK), an analytics service that can't be had
// here: a plain stand-in that sends nothing and logs that it was initialised.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize() => Debug.Log("GameAnalytics: initialised");
    }
}
