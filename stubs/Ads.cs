// Stand-in for the ad and analytics plug-ins (a service, not rebuilt): each ad or event is only
// logged. Removing ads is kept in PlayerPrefs "RemoveAds"; no interstitial or banner is shown
// after that. A rewarded video always plays to its end. Not the plug-ins' code.
using System;
using UnityEngine;

public enum BigBannerPosition { Right }

public interface RewardedVideoListenrer
{
    void RewardedVideoComplete();
}

public static class ConsoliAds
{
    public static event Action onRewardedVideoAdShownEvent;
    internal static void RewardedVideoShown() => onRewardedVideoAdShownEvent?.Invoke();
}

public static class AdsUtility
{
    public static bool areAdsRemoved() => PlayerPrefs.GetInt("RemoveAds") == 1;
    public static void removeAds() => PlayerPrefs.SetInt("RemoveAds", 1);

    public static void showAd(bool flag) => Show("interstitial");
    public static void showExitAd() => Show("exit ad");
    public static void showBigBanner(BigBannerPosition position) => Show("big banner " + position);
    public static void hideBigBanner() => Debug.Log("Ads: big banner hidden");
    public static void hideBanner() => Debug.Log("Ads: banner hidden");
    public static void openRateApp() => Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame");

    public static void showRewardedVideo(object caller)
    {
        Debug.Log("Ads: rewarded video shown");
        ConsoliAds.RewardedVideoShown();
        (caller as RewardedVideoListenrer)?.RewardedVideoComplete();
    }

    static void Show(string ad)
    {
        if (!areAdsRemoved()) Debug.Log("Ads: " + ad + " shown");
    }
}

public static class CustomAnalytics
{
    public static void logDesignEvent(string eventName) => Debug.Log("Analytics: " + eventName);
    public static void logLevelStarted(params string[] level) => Debug.Log("Analytics: level started " + string.Join(" ", level));
    public static void logLevelCompleted(params string[] level) => Debug.Log("Analytics: level completed " + string.Join(" ", level));
}
