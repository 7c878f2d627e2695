// Stand-in for the AdColony video ads plug-in. An ad service: the configuration and the videos asked for are
// recorded, nothing is shown, and no zone has a video unless a test makes one available (TestSetAvailable);
// an available video "plays" at once to its end.
using System;
using System.Collections.Generic;

public static class AdColony
{
    public static string Version, AppId;
    public static List<string> Zones = new List<string>();
    // The zones asked for a video ("video <zone>") or a reward video ("v4vc <zone>"), and those shown, same form.
    public static List<string> Requests = new List<string>();
    public static List<string> Shown = new List<string>();
    static Dictionary<string, KeyValuePair<string, int>> available = new Dictionary<string, KeyValuePair<string, int>>();

    public static Action OnVideoStarted;
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;
    public static Action<bool, string> OnAdAvailabilityChange;

    public static void Configure(string version, string appId, params string[] zoneIds)
    {
        Version = version;
        AppId = appId;
        Zones.Clear();
        Zones.AddRange(zoneIds);
    }

    public static string StatusForZone(string zoneId)
    {
        if (!Zones.Contains(zoneId))
            return "invalid";
        return available.ContainsKey(zoneId) ? "active" : "off";
    }

    public static bool IsVideoAvailable(string zoneId)
    {
        Requests.Add("video " + zoneId);
        return StatusForZone(zoneId) == "active";
    }

    public static bool IsV4VCAvailable(string zoneId)
    {
        Requests.Add("v4vc " + zoneId);
        return StatusForZone(zoneId) == "active";
    }

    public static void ShowVideoAd(string zoneId)
    {
        if (StatusForZone(zoneId) != "active")
            return;
        Shown.Add("video " + zoneId);
        OnVideoStarted?.Invoke();
        OnVideoFinished?.Invoke(true);
    }

    public static void OfferV4VC(bool showPopup, string zoneId)
    {
        if (StatusForZone(zoneId) != "active")
            return;
        Shown.Add("v4vc " + zoneId);
        OnVideoStarted?.Invoke();
        OnVideoFinished?.Invoke(true);
        OnV4VCResult?.Invoke(true, available[zoneId].Key, available[zoneId].Value);
    }

    // Test only: the zone has a video from now on; a reward video there gives rewardAmount of rewardName.
    public static void TestSetAvailable(string zoneId, string rewardName = "", int rewardAmount = 0)
    {
        available[zoneId] = new KeyValuePair<string, int>(rewardName, rewardAmount);
        if (Zones.Contains(zoneId))
            OnAdAvailabilityChange?.Invoke(true, zoneId);
    }
}
