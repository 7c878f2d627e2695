// Stand-in for the FuseBoxx (FuseAPI) analytics and ads plug-in. An analytics service: the session and every event
// registered (name and a copy of its data) are recorded; no ad is available unless a test makes one (TestSetAdAvailable).
using System;
using System.Collections;
using System.Collections.Generic;

public static class FuseAPI
{
    public class Event
    {
        public string Name;
        public Hashtable Data;
    }

    public static string SessionAppId;
    public static List<Event> Events = new List<Event>();
    public static int AdsShown;
    static bool adAvailable;

    public static Action SessionStartReceived;
    public static Action<int, int> AdAvailabilityResponse;
    public static Action AdWillClose;

    public static void StartSession(string appId)
    {
        SessionAppId = appId;
        SessionStartReceived?.Invoke();
    }

    public static void RegisterEvent(string name, Hashtable data)
    {
        Events.Add(new Event { Name = name, Data = data == null ? null : new Hashtable(data) });
    }

    public static void CheckAdAvailable()
    {
        AdAvailabilityResponse?.Invoke(adAvailable && SessionAppId != null ? 1 : 0, 0);
    }

    public static void ShowAd()
    {
        if (!adAvailable || SessionAppId == null)
            return;
        AdsShown++;
        AdWillClose?.Invoke();
    }

    // Test only: whether an ad is available once the session has started.
    public static void TestSetAdAvailable(bool available)
    {
        adAvailable = available;
    }
}
