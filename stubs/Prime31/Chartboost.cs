// Stand-in for Prime31's Chartboost plug-in for Android (interstitials, "more apps" wall). An ad service: requests
// are recorded, nothing is shown, and every request answers "no fill" unless a test makes the location fill
// (TestSetAvailable); a filled ad is shown and closed at once.
using System;
using System.Collections.Generic;

public static class ChartboostAndroid
{
    public static string AppId, AppSignature;
    // What the game asked for: "showInterstitial <location>", "showMoreApps <location>"; and the ads shown, same form.
    public static List<string> Calls = new List<string>();
    public static List<string> Shown = new List<string>();
    static List<string> available = new List<string>();

    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
    {
        AppId = appId;
        AppSignature = appSignature;
    }

    public static void setImpressionsUseActivities(bool impressionsUseActivities)
    {
    }

    public static void showInterstitial(string location)
    {
        Calls.Add("showInterstitial " + location);
        if (AppId == null || !available.Contains(location))
        {
            ChartboostAndroidManager.didFailToCacheInterstitialEvent?.Invoke("No fill");
            return;
        }
        Shown.Add("showInterstitial " + location);
        ChartboostAndroidManager.didCacheInterstitialEvent?.Invoke(location);
        ChartboostAndroidManager.didFinishInterstitialEvent?.Invoke(location, "dismiss");
    }

    public static void showMoreApps(string location)
    {
        Calls.Add("showMoreApps " + location);
        if (AppId == null || !available.Contains(location))
        {
            ChartboostAndroidManager.didFailToCacheMoreAppsEvent?.Invoke("No fill");
            return;
        }
        Shown.Add("showMoreApps " + location);
        ChartboostAndroidManager.didCacheMoreAppsEvent?.Invoke(location);
        ChartboostAndroidManager.didFinishMoreAppsEvent?.Invoke(location, "dismiss");
    }

    // Test only: ads asked for at this location fill from now on.
    public static void TestSetAvailable(string location)
    {
        available.Add(location);
    }
}

public static class ChartboostAndroidManager
{
    public static Action<string> didCacheInterstitialEvent;
    public static Action<string> didFailToCacheInterstitialEvent;
    public static Action<string, string> didFinishInterstitialEvent;
    public static Action<string> didCacheMoreAppsEvent;
    public static Action<string> didFailToCacheMoreAppsEvent;
    public static Action<string, string> didFinishMoreAppsEvent;
    public static Action<string> didCacheRewardedVideoEvent;
    public static Action<string> didFailToLoadRewardedVideoEvent;
    public static Action<string, string> didFinishRewardedVideoEvent;
    public static Action<int> didCompleteRewardedVideoEvent;
    public static Action<string> didFailToLoadUrlEvent;
}
