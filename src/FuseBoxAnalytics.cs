/*
 * Starts an analytics and ad session the first time a StartFuseBox notification arrives, and logs
 * the session and ad events the FuseAPI SDK raises. Awake registers for that notification and
 * attaches the handlers to FuseAPI's static events, and OnDestroy detaches them. ShowAds only asks
 * whether an ad is available, and the ad is shown later from AdAvailabilityResponse when the
 * answer is 1.
 */
using UnityEngine;
	
public class FuseBoxAnalytics : MonoBehaviour
{
    private string logOutput;
    private bool isFuseBoxxInits;


    void Awake()
    {
        NotificationCentre.AddObserver(this, "StartFuseBox");
        RegisterActions();
    }

    void OnDestroy()
    {
        UnRegisterActions();
    }

    void StartFuseBox()
    {
        // The flag stops a repeated StartFuseBox notification from starting a second session.
        if (!isFuseBoxxInits)
        {
            FuseAPI.StartSession(LoadXML.XmlInfo.Analytics.AppID_Android);
            isFuseBoxxInits = true;
        }
    }

   
	void RegisterActions() {
		FuseAPI.SessionStartReceived += SessionStart;
		FuseAPI.AdAvailabilityResponse += AdAvailabilityResponse;
		FuseAPI.AdWillClose += AdClosed;
	}
	
	void UnRegisterActions() {
		// The events are static, so without these removals they would keep holding handlers of
		// this destroyed component.
		FuseAPI.SessionStartReceived -= SessionStart;
		FuseAPI.AdAvailabilityResponse -= AdAvailabilityResponse;
		FuseAPI.AdWillClose -= AdClosed;
	}
	
	//Call this method to show the Fusebox Ads
	public static void ShowAds() {
		FuseAPI.CheckAdAvailable();
	}
	
	void SessionStart() {
		MyDebug.Log("FuseBoxAnalytics::SessionStart => Session started");
	}
	
	void AdAvailabilityResponse( int isAdAvailable, int hasError ) {
		if (isAdAvailable == 1) {
			MyDebug.Log("FuseBoxAnalytics::AdAvailabilityResponse => Response: isAdAvailable = " + isAdAvailable + ", hasError = " + hasError );
			FuseAPI.ShowAd();
		}
		else {
			MyDebug.Log("FuseBoxAnalytics::AdAvailabilityResponse => Response with some error: isAdAvailable = " + isAdAvailable + ", hasError = " + hasError );
		}		
	}
	
	void AdClosed() {
		MyDebug.Log("FuseBoxAnalytics::AdClosed => AdWillClose");
	}
	

}
