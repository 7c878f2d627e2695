// Stand-in for Prime31's AdMob plug-in for Android (banners, interstitials). An ad service: requests are recorded,
// nothing is shown, and every request answers "no fill" unless a test makes the ad unit fill (TestSetAvailable).
using System;
using System.Collections.Generic;

public enum AdMobAndroidAd
{
    SMART_BANNER
}

public enum AdMobAdPlacement
{
    BottomCenter
}

public static class AdMobAndroid
{
    // What the game asked for: "createBanner <unit> <type> <placement>", "hideBanner True", "requestInterstital <unit>",
    // "displayInterstital"; and the interstitial units that were shown.
    public static List<string> Calls = new List<string>();
    public static List<string> Shown = new List<string>();
    static List<string> available = new List<string>();
    static string readyUnit;

    public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        Calls.Add("createBanner " + adUnitId + " " + type + " " + placement);
        if (available.Contains(adUnitId))
            AdMobAndroidManager.receivedAdEvent?.Invoke();
        else
            AdMobAndroidManager.failedToReceiveAdEvent?.Invoke("No fill");
    }

    public static void hideBanner(bool shouldHide)
    {
        Calls.Add("hideBanner " + shouldHide);
    }

    public static bool isInterstitalReady()
    {
        return readyUnit != null;
    }

    public static void requestInterstital(string adUnitId)
    {
        Calls.Add("requestInterstital " + adUnitId);
        if (!available.Contains(adUnitId))
        {
            AdMobAndroidManager.interstitialFailedToReceiveAdEvent?.Invoke("No fill");
            return;
        }
        readyUnit = adUnitId;
        AdMobAndroidManager.interstitialReceivedAdEvent?.Invoke();
    }

    public static void displayInterstital()
    {
        Calls.Add("displayInterstital");
        if (readyUnit == null)
            return;
        Shown.Add(readyUnit);
        readyUnit = null;
        AdMobAndroidManager.interstitialPresentingScreenEvent?.Invoke();
        AdMobAndroidManager.interstitialDismissingScreenEvent?.Invoke();
    }

    // Test only: requests for this ad unit fill from now on.
    public static void TestSetAvailable(string adUnitId)
    {
        available.Add(adUnitId);
    }
}

public static class AdMobAndroidManager
{
    public static Action dismissingScreenEvent;
    public static Action<string> failedToReceiveAdEvent;
    public static Action leavingApplicationEvent;
    public static Action presentingScreenEvent;
    public static Action receivedAdEvent;
    public static Action interstitialDismissingScreenEvent;
    public static Action<string> interstitialFailedToReceiveAdEvent;
    public static Action interstitialLeavingApplicationEvent;
    public static Action interstitialPresentingScreenEvent;
    public static Action interstitialReceivedAdEvent;
}
