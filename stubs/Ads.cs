// Stand-in for the ad mediation service (AdsPlugin, MediationSettings): reports each ad it is asked
// to show, has a rewarded ad ready and counts it as watched to its end. Nothing is shown or paid.
using System;
using UnityEngine;

public static class MediationSettings
{
    public static string interOnGpEndAdUnitId = "interstitial-gameplay-end";
    public static string interOnSelectionAdUnitId = "interstitial-selection";
}

public class AdsPlugin : MonoBehaviour
{
    /// <summary>The AdsPlugin of the loaded scene; null where the scene has none.</summary>
    public static AdsPlugin Instance;

    void Awake() => Instance = this;

    public bool rewardedAvailable() => true;
    public void showBannerAd() => Engine.Report("Ads: banner shown");
    public void hideBannerAd() => Engine.Report("Ads: banner hidden");
    public void showInterstitialAd(string adUnitId) => Engine.Report("Ads: interstitial " + adUnitId);

    public void showRewardedAd(Action onWatched)
    {
        Engine.Report("Ads: rewarded ad watched");
        onWatched();
    }
}
