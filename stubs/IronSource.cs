// Stand-in for the IronSource ads SDK, an ad service that can't be had here: a plain stand-in that
// shows nothing and logs each call.
using UnityEngine;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();

    public void init(string appKey, string[] adUnits) => Debug.Log("IronSource: init " + string.Join(",", adUnits));
    public void loadInterstitial() => Debug.Log("IronSource: loadInterstitial");
    public void showInterstitial(string placementName) => Debug.Log("IronSource: showInterstitial " + placementName);
}

public static class IronSourceAdUnits
{
    public const string INTERSTITIAL = "INTERSTITIAL";
}
