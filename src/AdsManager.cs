/*
 * Loads ad settings from a saved XML file and a web service, starts the ad engines those settings
 * name, and shows banner or full-screen ads for each game screen. Awake makes sure
 * PreLoadAdsSettings.xml exists. ReadXMLFromWeb applies that file through ReadLocalAdsSetting,
 * which parses key:value pairs, fills the AdsPlacement fields through SetAdsSettings and schedules
 * InitAdEngines. It then downloads new settings, saves them and rereads them ten seconds later.
 * ShowAds passes a request through ShowFullScreenAd and SplitAds to one handler per provider. The
 * SDK failure callbacks, or an unknown provider name, use up the per-request failAds chain once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

using IxlaVel.Gaming.Engine.Ads;
using IxlaVel.Gaming.Engine.Config;

/// <summary>
/// Handles Advertisment according to the setting provided on the server via XML
/// </summary>
public class AdsManager : MonoBehaviour
{

    #region Public Fields

    /// <summary>
    /// Used for Ad caching purpose (Only Chartboost)
    /// </summary>
    public static Action AllAdsInitialized;

    /// <summary>
    /// Used for Ad caching purpose (Only Chartboost)
    /// </summary>
    public static Action<string> SingleAdInitialized;

    /// <summary>
    /// Current Ad service status, wheather if its Live or in Test mode.
    /// </summary>
    public AdsStatus AdServiceStatus = AdsStatus.Live;

    /// <summary>
    /// Selected Ad service to dispaly live or test ads, AdFuseDev will be used in dev ads, it's omly for testing purpose only.
    /// </summary>
    public AdServiceType ServiceReturn;

    /// <summary>
    /// Time in millisecond to discontinue calls for web data if internet connection is not available, default set to 2 second
    /// </summary>
    public int WebTimeOutInMilisecond = 2000;

    /// <summary>
    /// Main menu settings, filled by SetAdsSettings from the mainmenu_firsttime_daily,
    /// mainmenu_fail and dual_mainmenu or mainmenu keys and read by ShowFullScreenAd; each of its
    /// three strings is an underscore-separated provider list or none.
    /// </summary>
    [HideInInspector]
    public AdsPlacement MainMenuAd = new AdsPlacement();

    /// <summary>
    /// Pause menu settings, from the pausemenu_firsttime_daily, pausemenu_fail and pausemenu keys.
    /// </summary>
    [HideInInspector]
    public AdsPlacement PauseMenuAd = new AdsPlacement();

    /// <summary>
    /// Game over settings, from the gameover_firsttime_daily, gameover_fail and gameover keys.
    /// </summary>
    [HideInInspector]
    public AdsPlacement GameOverAd = new AdsPlacement();

    /// <summary>
    /// Level selection settings, from the levelselection_firsttime_daily, levelselection_fail and
    /// levelselection keys.
    /// </summary>
    [HideInInspector]
    public AdsPlacement LevelSelectionAd = new AdsPlacement();

    /// <summary>
    /// Help menu settings, from the helpmenu_firsttime_daily, helpmenu_fail and helpmenu keys.
    /// </summary>
    [HideInInspector]
    public AdsPlacement HelpMenuAd = new AdsPlacement();

    /// <summary>
    /// Records menu settings, from the recordsmenu_firsttime_daily, recordsmenu_fail and
    /// recordsmenu keys.
    /// </summary>
    [HideInInspector]
    public AdsPlacement RecordsMenuAd = new AdsPlacement();

    /// <summary>
    /// Missions settings, from the missions_firsttime_daily, missions_fail and missions keys.
    /// </summary>
    [HideInInspector]
    public AdsPlacement MissionsAd = new AdsPlacement();

    /// <summary>
    /// Achievements settings; their keys are achievement_firsttime_daily, achievement_fail and
    /// achievement, in the singular.
    /// </summary>
    [HideInInspector]
    public AdsPlacement AchievementsAd = new AdsPlacement();

    /// <summary>
    /// Setting menu settings, from the settingmenu_firsttime_daily, settingmenu_fail and
    /// settingmenu keys.
    /// </summary>
    [HideInInspector]
    public AdsPlacement SettingMenuAd = new AdsPlacement();

    /// <summary>
    /// Store menu settings, from the storemenu_firsttime_daily, storemenu_fail and storemenu keys.
    /// </summary>
    [HideInInspector]
    public AdsPlacement StoreMenuAd = new AdsPlacement();

    /// <summary>
    /// Daily bonus settings, from the dailybonus_firsttime_daily, dailybonus_fail and dailybonus
    /// keys.
    /// </summary>
    [HideInInspector]
    public AdsPlacement DailyBonusAd = new AdsPlacement();

    /// <summary>
    /// Profile settings, from the profile_firsttime_daily, profile_fail and profile keys.
    /// </summary>
    [HideInInspector]
    public AdsPlacement ProfileAd = new AdsPlacement();

    /// <summary>
    /// Free coins settings, from the freecoins_firsttime_daily, freecoins_fail and freecoins keys;
    /// this is the only placement whose request can end in a FreeCoinsFail notification.
    /// </summary>
    [HideInInspector]
    public AdsPlacement FreeCoinsAd = new AdsPlacement();

    #endregion

    #region Properties

    /// <summary>
    /// Get Instance of AdsManager Class
    /// </summary>
    public static AdsManager Instance
    {

        // Returns whichever AdsManager ran Awake last, and null until one has.
        get { return instance; }

    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Instance of AdsManager (Singleton Pattern)
    /// </summary>
    static AdsManager instance;

    // Placenment class for admob
    // Handles each placenment ad ID
    Placenment placements;

    // Ad screens
    AdsPlaceArea placeArea;

    /// <summary>
    /// Used to hide admob and cartboost ads automatically if it's not invoked, Example Interstitial has show and you want to hide it
    /// </summary>
    bool isHideAds;

    // Ads properties from web server or local file
    Dictionary<string, string> jSonData = new Dictionary<string, string>();

    // Handles configured ads from server for BannerAds
    string bannerAds = "none";

    // If this ad fail to deliver, do the next ad
    string failAds = "none";

    // Based on the Ads name specified on the server it returns the install AdProvider which is only set to true
    AdServiceUsed adsUsing;

    // Web data to call Sync.asmx for downloading the ads setting
    WebData webData = new WebData();

    // For Xml parsing
    XmlDocument xmlDoc;

    // For Ad Split , mutilple Ads Identifier
    static string adsSettingsText;

    // For testing purpose specify the placement
    string adPlacement = string.Empty;

    // Switch for Ads count and Ads shown settings
    bool isBannerAd;

    /// <summary>
    /// Set from the fullscreenad key. When it is false, ShowFullScreenAd returns before choosing
    /// any provider, and SetAdsSettings leaves every placement's strings as they were.
    /// </summary>
    bool isFullScreenAd;

    /// <summary>
    /// True only while a FreeCoins request is in progress. The first failure path that finds no
    /// fallback left clears it and then posts FreeCoinsFail, so that notification goes out at most
    /// once per request.
    /// </summary>
    bool isFreeCoinCalls;

    /// <summary>
    /// Copied from the placement's SubType on each request. It makes Chartboost show its more-apps
    /// wall instead of an interstitial, and makes AdColony offer the V4VC zone instead of a plain
    /// video.
    /// </summary>
    bool isMoreGames;

    /// <summary>
    /// Set only at the end of a full InitAdEngines pass and cleared by each ReadLocalAdsSetting
    /// call; while it is true, InitAdEngines and the ReadXMLFromWeb wait loop stop at once.
    /// </summary>
    bool isAdsAlreadyInits;

    /// <summary>
    /// Holds the fallback chain while failAds is reset to none, so the chain survives the reset
    /// that keeps it from being tried twice.
    /// </summary>
    string tweekFailAds;

    // Boolean flag to know which ads was invoked already, in future any new ad system is added here also
    static Dictionary<string, int> invokedAds;

    // Boolean flag to know which ads was shown already, in future any new ad system is added here also
    static Dictionary<string, int> shownAds;

    #endregion

    #region Unity Methods

    // Create an instance of AdManager
    void Awake()
    {

        // A second AdsManager that wakes later replaces this reference.
        instance = this;

        // Copy local data, if not present or corrupted
        CopyLocalData();

        // Observe the web data retrieval method, not much use in this game
        NotificationCentre.AddObserver(this, "ReadXMLFromWeb");

    }

    void Start() { }

    /// <summary>
    /// Attaches this manager to the AdMob, Chartboost and AdColony events. OnDisable removes the
    /// same handlers one for one, so any handler added here must also be removed there.
    /// </summary>
    void OnEnable()
    {

        // Add notification event for Chartboost, AdMob and AdColony

        AdMobAndroidManager.dismissingScreenEvent += DismissingScreenEvent;

        // Banner load failures only log, while the interstitial failure handler below runs the
        // fallback chain.
        AdMobAndroidManager.failedToReceiveAdEvent += FailedToReceiveAdEvent;

        AdMobAndroidManager.leavingApplicationEvent += LeavingApplicationEvent;

        AdMobAndroidManager.presentingScreenEvent += PresentingScreenEvent;

        AdMobAndroidManager.receivedAdEvent += ReceivedAdEvent;

        AdMobAndroidManager.interstitialDismissingScreenEvent += InterstitialDismissingScreenEvent;

        AdMobAndroidManager.interstitialFailedToReceiveAdEvent += InterstitialFailedToReceiveAdEvent;

        AdMobAndroidManager.interstitialLeavingApplicationEvent += InterstitialLeavingApplicationEvent;

        AdMobAndroidManager.interstitialPresentingScreenEvent += InterstitialPresentingScreenEvent;

        // This handler displays an interstitial as soon as it loads, which is how a
        // requestInterstital call in ShowAdMobAd ends up on screen.
        AdMobAndroidManager.interstitialReceivedAdEvent += InterstitialReceivedAdEvent;

        ChartboostAndroidManager.didCacheInterstitialEvent += ChartboostCacheInterstitialEvent;

        // Chartboost interstitial and more-apps cache failures feed the same fallback chain as
        // AdMob interstitial failures.
        ChartboostAndroidManager.didFailToCacheInterstitialEvent += ChartboostCacheInterstitialFailedEvent;

        ChartboostAndroidManager.didFinishInterstitialEvent += ChartboostFinishInterstitialEvent;

        ChartboostAndroidManager.didCacheMoreAppsEvent += ChartboostCacheMoreAppsEvent;

        ChartboostAndroidManager.didFailToCacheMoreAppsEvent += ChartboostCacheMoreAppsFailedEvent;

        ChartboostAndroidManager.didFinishMoreAppsEvent += ChartboostFinishMoreAppsEvent;

        ChartboostAndroidManager.didCacheRewardedVideoEvent += ChartboostCacheRewardedVideoEvent;

        ChartboostAndroidManager.didFailToLoadRewardedVideoEvent += ChartboostFailToLoadRewardedVideoEvent;

        ChartboostAndroidManager.didFinishRewardedVideoEvent += ChartboostFinishRewardedVideoEvent;

        ChartboostAndroidManager.didCompleteRewardedVideoEvent += ChartboostCompleteRewardedVideoEvent;

        ChartboostAndroidManager.didFailToLoadUrlEvent += ChartboostFailToLoadUrlEvent;

        // The AdColony start and finish handlers pause and resume the game around a video.
        AdColony.OnVideoStarted += OnVideoStarted;

        AdColony.OnVideoFinished += OnVideoFinished;

        // V4VC results credit coins to the player's progress.
        AdColony.OnV4VCResult += OnV4VCResult;

        AdColony.OnAdAvailabilityChange += OnAdAvailabilityChange;

    }

    /// <summary>
    /// These events are reached through their type names, so they keep references to the handlers;
    /// without this removal the SDKs would keep calling into a disabled or destroyed manager.
    /// </summary>
    void OnDisable()
    {

        AdMobAndroidManager.dismissingScreenEvent -= DismissingScreenEvent;

        AdMobAndroidManager.failedToReceiveAdEvent -= FailedToReceiveAdEvent;

        AdMobAndroidManager.leavingApplicationEvent -= LeavingApplicationEvent;

        AdMobAndroidManager.presentingScreenEvent -= PresentingScreenEvent;

        AdMobAndroidManager.receivedAdEvent -= ReceivedAdEvent;

        AdMobAndroidManager.interstitialDismissingScreenEvent -= InterstitialDismissingScreenEvent;

        AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= InterstitialFailedToReceiveAdEvent;

        AdMobAndroidManager.interstitialLeavingApplicationEvent -= InterstitialLeavingApplicationEvent;

        AdMobAndroidManager.interstitialPresentingScreenEvent -= InterstitialPresentingScreenEvent;

        AdMobAndroidManager.interstitialReceivedAdEvent -= InterstitialReceivedAdEvent;

        ChartboostAndroidManager.didCacheInterstitialEvent -= ChartboostCacheInterstitialEvent;

        ChartboostAndroidManager.didFailToCacheInterstitialEvent -= ChartboostCacheInterstitialFailedEvent;

        ChartboostAndroidManager.didFinishInterstitialEvent -= ChartboostFinishInterstitialEvent;

        ChartboostAndroidManager.didCacheMoreAppsEvent -= ChartboostCacheMoreAppsEvent;

        ChartboostAndroidManager.didFailToCacheMoreAppsEvent -= ChartboostCacheMoreAppsFailedEvent;

        ChartboostAndroidManager.didFinishMoreAppsEvent -= ChartboostFinishMoreAppsEvent;

        ChartboostAndroidManager.didCacheRewardedVideoEvent -= ChartboostCacheRewardedVideoEvent;

        ChartboostAndroidManager.didFailToLoadRewardedVideoEvent -= ChartboostFailToLoadRewardedVideoEvent;

        ChartboostAndroidManager.didFinishRewardedVideoEvent -= ChartboostFinishRewardedVideoEvent;

        ChartboostAndroidManager.didCompleteRewardedVideoEvent -= ChartboostCompleteRewardedVideoEvent;

        ChartboostAndroidManager.didFailToLoadUrlEvent -= ChartboostFailToLoadUrlEvent;

        AdColony.OnVideoStarted -= OnVideoStarted;

        AdColony.OnVideoFinished -= OnVideoFinished;

        AdColony.OnV4VCResult -= OnV4VCResult;

        AdColony.OnAdAvailabilityChange -= OnAdAvailabilityChange;

    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Makes sure PreLoadAdsSettings.xml exists and is non-empty before ReadLocalAdsSetting reads
    /// it, by copying the Config/PreLoadAdsSettings resource over it. A file that exists and has
    /// content is left alone, whether or not it parses.
    /// </summary>
    void CopyLocalData()
    {

        // A missing file is seeded from the bundled resource.
        if (!IxlaVel.Gaming.Engine.IO.File.FileExists("PreLoadAdsSettings.xml"))
        {

            MyDebug.Log("AdsManager::CopyLocalData ==> Local file not found creating new local file.");

            string tempData = IxlaVel.Gaming.Engine.IO.File.ReadResourceFile("Config/PreLoadAdsSettings");

            IxlaVel.Gaming.Engine.IO.File.WriteFile("PreLoadAdsSettings.xml", tempData, IxlaVel.Gaming.Engine.IO.FileMode.CreateOverwirte);

        }
        else if (string.IsNullOrEmpty(IxlaVel.Gaming.Engine.IO.File.ReadFile("PreLoadAdsSettings.xml")))
        {

            // A file that is present but empty gets the same treatment and is overwritten.
            MyDebug.Log("AdsManager::CopyLocalData ==> Finds invalid local file, creating new local file.");

            string tempData = IxlaVel.Gaming.Engine.IO.File.ReadResourceFile("Config/PreLoadAdsSettings");

            IxlaVel.Gaming.Engine.IO.File.WriteFile("PreLoadAdsSettings.xml", tempData, IxlaVel.Gaming.Engine.IO.FileMode.CreateOverwirte);

        }

    }

    // Main coroutine, reads the local ads setting and downloads the new ads setting from web server
    IEnumerator ReadXMLFromWeb()
    {

        // The saved settings are applied first, so ads can start from the last saved copy even if
        // the download below never succeeds. This also schedules InitAdEngines and clears
        // isAdsAlreadyInits.
        ReadLocalAdsSetting();

        // Retries every ten seconds while offline; the loop leaves by break only when the device
        // is online and the engines are not yet initialized.
        while (true)
        {

            // If Admob, Chartboost, Adcolony or fusebox is already initialized, do not execute this argement of code anymore.
            // Cancel ((terminate) any Invoke, used for execute the same thing in future for current instance of script
            if (isAdsAlreadyInits)
            {

                MyDebug.Log("AdsManager::ReadXMLFromWeb ==> Ad Engines are already Initilized, returning");

                // CancelInvoke stops pending Invoke calls to a method with this name on this
                // component; it is yield break that ends this coroutine.
                CancelInvoke("ReadXMLFromWeb");

                yield break;

            }

            // If Internet connection not availble return, ads will not be loaded
            // Checks again after 10 second
            if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
            {

                MyDebug.Log("AdsManager::ReadXMLFromWeb ==> Internet Connection not Available, returning");

                // Waits ten seconds in a nested coroutine, then tests both conditions again; no
                // ads load while offline.
                yield return StartCoroutine(IxlaVel.Gaming.Engine.GameEngine.Wait(10));

                continue;

            }

            break;

        }

        // If Ads feature is off or remove all ads is purchased
        if (AdServiceStatus == AdsStatus.Off || !PGS.PlayerProgress.IsShowAds)
        {

            // This is checked after the wait, so a remove-ads purchase made while offline still
            // stops the download.
            MyDebug.Log("AdsManager::ReadXMLFromWeb ==> Ads is Off or Remove Ads Purchased, cancel Event");

            yield break;

        }

        // If Ad Engines are already Initialized forcefully ;)
        if (isAdsAlreadyInits)
        {

            MyDebug.Log("AdsManager::ReadXMLFromWeb ==> Ads alrayd Initilized");

            yield break;

        }

        // Do a check for internet connection
        if (IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
        {

            // Stays empty unless ServiceReturn is JSonBasedXMLString.
            string url = string.Empty;

            // Intialize url with Official or Developer URL based on the selected Enum 'AdServie
            if (ServiceReturn == AdServiceType.JSonBasedXMLString)
            {

                MyDebug.LogWarning(LoadXML.AdsAppCode);

                // Live asks for the settings of this app's AdsAppCode; any other status asks for
                // the shared TESTAPP settings.
                switch (AdServiceStatus)
                {

                    case AdsStatus.Live:

                        url = "http://gameapi.example/Sync.asmx/Adapi?Key=" + WWW.EscapeURL("YOUR_ADS_API_KEY") + "&appcode=" + LoadXML.AdsAppCode;

                        break;

                    default:

                        //Used for Testing purpose so that developer with their own Ad server configuration can acces it using this Public Key.
                        url = "http://gameapi.example/Sync.asmx/Adapi?Key=" + WWW.EscapeURL("YOUR_ADS_API_KEY") + "&appcode=TESTAPP";

                        break;

                }

            }

            // This timestamp and the one after the request bracket the call, so the log shows how
            // long the request took.
            MyDebug.Log(DateTime.Now.ToString("O"));

            // Waiting for the result from web server, if none received with the time specified to timeout then the active task properly
            // WWW will be canceled with a time specified, it's default to 2 seconds
            string serverData = webData.WebURLParse(url, WebTimeOutInMilisecond, WebMethod.GET);

            MyDebug.Log(DateTime.Now.ToString("O"));

            // Check if data sent back from web server contains any error related to write, read data from XMLDatabase table
            if (!serverData.StartsWith("{\"Error"))
            {

                // Saving all ads setting to local for preload next time around
                IxlaVel.Gaming.Engine.IO.File.WriteFile("PreLoadAdsSettings.xml", serverData, IxlaVel.Gaming.Engine.IO.FileMode.CreateOverwirte);

                MyDebug.Log("AdsManager::ReadXMLFromService => New Ads Data Recevied 'n' saved locally...");

                // Rereads the saved file after ten seconds, which clears isAdsAlreadyInits and
                // restarts InitAdEngines. AdMob, Chartboost and AdColony keep their started flags,
                // so only newly named ones start, while FuseBoxx is posted again if it is still
                // named.
                Invoke("ReadLocalAdsSetting", 10);

            }
            else
            {

                // On a server error the saved file is left as it was, so the next start uses the
                // previous settings.
                Resources.UnloadUnusedAssets();

                Debug.LogError("WWW Error: " + serverData);

            }

        }

    }

    // Read data from local PreLoadAdsSettings.xml
    void ReadLocalAdsSetting()
    {

        // Parses the saved file and applies it. The XML's text content is treated as a
        // comma-separated list of key:value pairs, which becomes jSonData and then the ad
        // settings.
        string tempData = string.Empty;

        MyDebug.Log(IxlaVel.Gaming.Engine.IO.File.FileExists("PreLoadAdsSettings.xml"));

        tempData = IxlaVel.Gaming.Engine.IO.File.ReadFile("PreLoadAdsSettings.xml");

        // Newlines are removed so they do not end up inside keys or values once the text is split
        // on commas.
        tempData = tempData.Replace("\n", string.Empty);

        // Used for Ad Spliting for multiple ad setting
        adsSettingsText = tempData;

        MyDebug.Log("AdsManager::ReadLocalAdsSetting => Local Ads Setting: " + tempData);

        {

            xmlDoc = new XmlDocument();

            // LoadXml throws on text that is not well-formed XML, which ends this method before
            // jSonData is cleared or any engine is scheduled.
            xmlDoc.LoadXml(tempData);

            jSonData.Clear();

            // InnerText joins all text nodes, so only the text matters, not the element structure.
            // For example, the text bannerad:yes,banneradtype:admob,mainmenu:chartboost_admob
            // gives three pairs, the last with the value chartboost_admob.
            foreach (string keyPair in xmlDoc.InnerText.Split(new char[] { ',' }))
            {

                // Only the first two pieces are kept. A value that itself holds a colon is cut
                // there, and a piece with no colon is skipped by the length check.
                string[] keyValue = keyPair.Split(new char[] { ':' });

                if (keyValue.Length >= 2)
                {

                    // Keys keep their case and spacing, and SetAdsSettings looks up lowercase keys
                    // only. Add throws on a repeated key, which stops this method before the
                    // settings are applied.
                    jSonData.Add(keyValue[0], keyValue[1]);

                    MyDebug.Log("Key: " + keyValue[0] + "=" + keyValue[1]);

                }

            }

            // SetAdsSettings has to run before InitAdEngines, because GetServices reads the
            // bannerAds value it sets.
            SetAdsSettings(jSonData);

            // Cleared so the new settings can start engines that are not yet running.
            isAdsAlreadyInits = false;

            // Initilize all ad engines here
            InvokeRepeating("InitAdEngines", 0.0f, 10);

        }

    }

    /// <summary>
    /// Decides which ad engines to start by a plain substring search of the banner provider and of
    /// the whole settings text, so any mention of a provider name in any key or value turns that
    /// engine on. For example, a file whose only mention is mainmenu_fail:adcolony still enables
    /// AdColony.
    /// </summary>
    void GetServices()
    {

        // Returning here leaves the adsUsing flags as they were.
        if (AdServiceStatus == AdsStatus.Off || !PGS.PlayerProgress.IsShowAds)
        {

            MyDebug.Log("AdsManager::GetServices ==> Ads is Off or Remove Ads Purchased, cancel Event");

            return;

        }

        MyDebug.Log("AdsManager::GetServices ==> Banner Ads: " + bannerAds + ", tempAdstring: " + adsSettingsText);

        // Banner Ads provides which Ad Services?
        if (bannerAds.ToLower().Contains("chartboost") || adsSettingsText.ToLower().Contains("chartboost"))
        {

            MyDebug.Log("AdsManager::GetServices ==> Chartboost used");

            // Both sides are lowercased, so ChartBoost or CHARTBOOST in the file also counts.
            adsUsing.IsChartboost = true;

        }
        else
        {

            MyDebug.Log("AdsManager::GetServices ==> Chartboost not used");

            adsUsing.IsChartboost = false;

        }

        // GetServices Ads provides which Ad Services?
        if (bannerAds.ToLower().Contains("admob") || adsSettingsText.ToLower().Contains("admob"))
        {

            MyDebug.Log("AdsManager::GetServices ==> AdMob used");

            adsUsing.IsAdMob = true;

        }
        else
        {

            MyDebug.Log("AdsManager::GetServices ==> AdMob not used");

            adsUsing.IsAdMob = false;

        }

        // GetServices Ads provides which Ad Services?
        if (bannerAds.ToLower().Contains("fuseboxx") || adsSettingsText.ToLower().Contains("fuseboxx"))
        {

            // Only the spelling fuseboxx is found here, although FullScreenAd also accepts fusebox
            // as a provider name.
            adsUsing.IsFuseBoxx = true;

            MyDebug.Log("AdsManager::GetServices ==> Fuseboxx used");

        }
        else
        {

            adsUsing.IsFuseBoxx = false;

            MyDebug.Log("AdsManager::GetServices ==> Fuseboxx not used");

        }

        // GetServices Ads provides which Ad Services?
        if (bannerAds.ToLower().Contains("adcolony") || adsSettingsText.ToLower().Contains("adcolony"))
        {

            adsUsing.IsAdColony = true;

            MyDebug.Log("AdsManager::GetServices ==> AdColony used");

        }
        else
        {

            MyDebug.Log("AdsManager::GetServices ==> AdColony not used");

            adsUsing.IsAdColony = false;

        }

    }

    /// <summary>
    /// Runs from InvokeRepeating every ten seconds until it gets through once. It starts each
    /// engine that GetServices selected and that is not already started, marks the set as
    /// initialized, raises AllAdsInitialized and cancels its own repeat.
    /// </summary>
    void InitAdEngines()
    {

        if (isAdsAlreadyInits)
        {

            // A repeat that arrives after a full pass only cancels itself.
            MyDebug.Log("AdsManager::InitAdEngines ==> Ad Engines are already Initilized, returning");

            CancelInvoke("InitAdEngines");

            return;

        }

        // If Internet connection not availble return, ads will not be loaded
        if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
        {

            // Going offline cancels the repeat outright instead of waiting, and nothing retries
            // until ReadLocalAdsSetting schedules it again.
            MyDebug.Log("AdsManager::InitAdEngines ==> Internet Connection not Available, returning");

            CancelInvoke("InitAdEngines");

            return;

        }

        // If Ads feature is off or remove all ads is purchased
        if (AdServiceStatus == AdsStatus.Off || !PGS.PlayerProgress.IsShowAds)
        {

            // Unlike the offline case, this keeps the repeat alive, so the check runs again every
            // ten seconds and engines start once ads are switched back on.
            MyDebug.Log("AdsManager::InitAdEngines ==> Ads is Off or Remove Ads Purchased, cancel Event");

            return;

        }

        // Recomputes the adsUsing flags from the current settings before any engine is started.
        GetServices();

        Resources.UnloadUnusedAssets();

        #region Admob Initialization

        // AdMob gets no setup call here; it is only marked started and announced, because
        // ShowAdMobAd and ShowBannerAd pass their unit IDs on each call.
        if (adsUsing.IsAdMob && !adsUsing.IsAdMobInits)
        {

            MyDebug.Log("AdsManager::InitAdEngines ==> Admob Init");

            if (SingleAdInitialized != null)
                SingleAdInitialized("AdMob");

            adsUsing.IsAdMobInits = true;

        }

        #endregion

        #region Chartboost Initialization

        // Chartboost starts only if the config has both an Android app ID and an app signature, as
        // well as being named in the settings.
        if (!string.IsNullOrEmpty(LoadXML.ChartboostInfo.Android.AppID) && !string.IsNullOrEmpty(LoadXML.ChartboostInfo.Android.AppSignature) && adsUsing.IsChartboost && !adsUsing.IsChartboostInits)
        {

            MyDebug.Log("AdsManager::InitAdEngines ==> Chartboost Init");

            ChartboostAndroid.init(LoadXML.ChartboostInfo.Android.AppID, LoadXML.ChartboostInfo.Android.AppSignature, true);

            ChartboostAndroid.setImpressionsUseActivities(true);

            if (SingleAdInitialized != null)
                SingleAdInitialized("Chartboost");

            adsUsing.IsChartboostInits = true;

        }

        #endregion

        #region Fuseboxx Initialization

        // If FuseBoxx App ID is empty or null, we will not configure it at all.
        if (!string.IsNullOrEmpty(LoadXML.XmlInfo.Analytics.AppID_Android) && adsUsing.IsFuseBoxx)
        {

            {
                MyDebug.Log("FuseBoxx Init");

                // FuseBoxx has no started flag, so every full pass that finds it named posts
                // StartFuseBox again and raises SingleAdInitialized for it again.
                NotificationCentre.PostNotification(this, "StartFuseBox");

                if (SingleAdInitialized != null)
                    SingleAdInitialized("FuseBoxx");
            }

        }

        #endregion

        #region AdColony Initialization

        if (adsUsing.IsAdColony && !adsUsing.IsAdColonyInits)
        {

            MyDebug.Log("AdsManager::InitAdEngines ==> AdColony Init");

            // The zone list is the unique AdColony placement IDs plus the V4VC zone when one is
            // configured.
            List<string> zones = new List<string>();

            zones.AddRange(LoadXML.AdColonyInfo.Android.Placenments.ToUniqueStringArray());

            if (!string.IsNullOrEmpty(LoadXML.AdColonyInfo.Android.V4VCZone))
            {

                zones.Add(LoadXML.AdColonyInfo.Android.V4VCZone);

                zones.Add("YOUR_ADCOLONY_ZONE_ID");

            }

            // Configure receives the app version, the app ID and all zones in one call.
            AdColony.Configure(LoadXML.AdColonyInfo.Android.Version, LoadXML.AdColonyInfo.Android.AppID, zones.ToArray());

            if (SingleAdInitialized != null)
                SingleAdInitialized("AdColony");

            adsUsing.IsAdColonyInits = true;

        }

        #endregion

        Resources.UnloadUnusedAssets();
        // This is set even if no engine was selected, so a settings file that names no provider
        // also ends the repeat.
        isAdsAlreadyInits = true;

        // By now SingleAdInitialized has fired once for each engine started in this pass.
        if (AllAdsInitialized != null)
            AllAdsInitialized();

        CancelInvoke("InitAdEngines");

    }

    // Incase if chartboost is handling video, here we click on video close.
    public void HideInterstitial()
    {

        // The next AdMob interstitial load or Chartboost cache event uses up this flag, and an
        // AdMob interstitial that loads then is not displayed. ShowFullScreenAd clears the flag at
        // the start of each request.
        isHideAds = true;

    }

    // Destroy all Ad Banner
    public void DestroyBannerAd()
    {

        // Only the service status is checked here, not the remove-ads purchase, so a banner can
        // still be hidden after that purchase.
        if (AdServiceStatus != AdsStatus.Off)
        {

            MyDebug.Log("Destroying Banner Ads");

            AdMobAndroid.hideBanner(true);

        }

    }

    // Display Ads
    public void ShowAds(AdsType adType)
    {

        // With no screen given, the main menu placement is used; for a banner the placement is
        // ignored.
        ShowAds(AdsPlaceArea.MainMenu, adType);

    }

    public void ShowAds(AdsPlaceArea adPlaceArea)
    {

        // A screen given on its own means a full-screen ad.
        ShowAds(adPlaceArea, AdsType.FullScreen);

    }

    public void ShowAds(AdsPlaceArea adPlaceArea, AdsType adType)
    {

        if (AdServiceStatus == AdsStatus.Off || !PGS.PlayerProgress.IsShowAds)
        {

            MyDebug.Log("AdsManager::ShowAds ==> Ads is Off or Remove Ads Purchased, cancel Event");

            return;

        }

        MyDebug.Log("AdsManager::ShowAds ==> AdsType is" + adType);

        switch (adType)
        {

            case AdsType.Banner:

                MyDebug.Log("AdsManager::ShowAds ==> Banner Ads calls");

                // An aspect of at least 1 counts as landscape; for example, 1920 by 1080 gives
                // about 1.78 and 1080 by 1920 about 0.56.
                bool isLandscape = Camera.mainCamera.aspect >= 1.0f ? true : false;

                ShowBannerAd(isLandscape);

                break;

            default:

                MyDebug.Log("AdsManager::ShowAds ==> Fullscreen Ads calls");

                // Any type other than Banner is treated as full screen.
                ShowFullScreenAd(adPlaceArea);

                break;

        }

    }

    /// <summary>
    /// Turns the parsed pairs into the banner provider and, for each of the thirteen placements,
    /// three provider strings: name_firsttime_daily, name_fail and name. A missing or empty value
    /// becomes none and every value is lowercased, so later comparisons with none and with the
    /// provider names do not depend on the file's case.
    /// </summary>
    void SetAdsSettings(Dictionary<string, string> data)
    {

        // Returning here leaves the previous banner and placement strings in place.
        if (AdServiceStatus == AdsStatus.Off || !PGS.PlayerProgress.IsShowAds)
        {

            MyDebug.Log("AdsManager::GetServices ==> Ads is Off or Remove Ads Purchased, cancel Event");

            return;

        }

        bannerAds = "none";

        // The yes comparison is exact and case-sensitive, because values are not lowercased during
        // parsing, so Yes or a padded yes leaves the flag false.
        isBannerAd = (data.ContainsKey("bannerad") && data["bannerad"] == "yes") ? true : false;

        isFullScreenAd = (data.ContainsKey("fullscreenad") && data["fullscreenad"] == "yes") ? true : false;

        string temp = "none";

        MyDebug.Log("BannerAds: " + isBannerAd + ",Fullscreen Ads: " + isFullScreenAd);

        if (isBannerAd)
        {

            if (data.ContainsKey("banneradtype"))
            {

                temp = data["banneradtype"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

        }
        else
            temp = "none";

        // bannerAds stays none unless bannerad is yes and banneradtype has a value; for example,
        // bannerad:yes with banneradtype:AdMob gives admob.
        bannerAds = temp.ToLower();

        MyDebug.Log("AdsManager::SetAdsSettings ==> Banner Ads: " + bannerAds);

        // When full-screen ads are off, none of the placements below are touched.
        if (isFullScreenAd)
        {

            #region Main Menu

            // First Time Main Menu
            if (data.ContainsKey("mainmenu_firsttime_daily"))
            {

                temp = data["mainmenu_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            // ShowFullScreenAd uses the first-time string only while the placement's
            // IsShowFirstTimeAd is true, and that method then clears the flag.
            MainMenuAd.AdFirstTime = temp.ToLower();

            // Fail Main Menu Ad
            if (data.ContainsKey("mainmenu_fail"))
            {

                temp = data["mainmenu_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            // The fail chain is tried once, when the chosen providers fail or the chosen string is
            // an unknown name such as none.
            MainMenuAd.AdFail = temp.ToLower();

            // Final Main Menu Ad
            if (data.ContainsKey("dual_mainmenu"))
            {

                temp = data["dual_mainmenu"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else if (data.ContainsKey("mainmenu"))
            {

                temp = data["mainmenu"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            // dual_mainmenu wins over mainmenu whenever that key exists, even if its value is
            // empty; in that case the result is none rather than mainmenu's value.
            MainMenuAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Main Menu: " + MainMenuAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Main Menu: " + MainMenuAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Main Menu: " + MainMenuAd.AdFull);

            #endregion

            #region Pause Menu

            // First Time Pause Menu
            if (data.ContainsKey("pausemenu_firsttime_daily"))
            {

                temp = data["pausemenu_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            PauseMenuAd.AdFirstTime = temp.ToLower();

            // Fail Pause Menu Ad
            if (data.ContainsKey("pausemenu_fail"))
            {

                temp = data["pausemenu_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            PauseMenuAd.AdFail = temp.ToLower();

            // Final Pause Menu Ad
            if (data.ContainsKey("pausemenu"))
            {

                temp = data["pausemenu"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            // The pause menu follows the same three-key pattern as the main menu, without a dual
            // key.
            PauseMenuAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Pause Menu: " + PauseMenuAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Pause Menu: " + PauseMenuAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Pause Menu: " + PauseMenuAd.AdFull);

            #endregion

            #region Game Over

            // First Time Gameover
            if (data.ContainsKey("gameover_firsttime_daily"))
            {

                temp = data["gameover_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            GameOverAd.AdFirstTime = temp.ToLower();

            // Fail Gameover Ad
            if (data.ContainsKey("gameover_fail"))
            {

                temp = data["gameover_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            GameOverAd.AdFail = temp.ToLower();

            // Final Game Over Ad
            if (data.ContainsKey("gameover"))
            {

                temp = data["gameover"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            GameOverAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Game Over: " + GameOverAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Game Over: " + GameOverAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Game Over: " + GameOverAd.AdFull);

            #endregion

            #region Level Selection

            // First Time Level Selection
            if (data.ContainsKey("levelselection_firsttime_daily"))
            {

                temp = data["levelselection_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            LevelSelectionAd.AdFirstTime = temp.ToLower();

            // Fail Level Selection
            if (data.ContainsKey("levelselection_fail"))
            {

                temp = data["levelselection_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            LevelSelectionAd.AdFail = temp.ToLower();

            // Final Level Selection
            if (data.ContainsKey("levelselection"))
            {

                temp = data["levelselection"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            LevelSelectionAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Level Selection: " + LevelSelectionAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Level Selection: " + LevelSelectionAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Level Selection: " + LevelSelectionAd.AdFull);

            #endregion

            #region Help Menu

            // First Time Help Menu
            if (data.ContainsKey("helpmenu_firsttime_daily"))
            {

                temp = data["helpmenu_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            HelpMenuAd.AdFirstTime = temp.ToLower();

            // Fail Help Menu
            if (data.ContainsKey("helpmenu_fail"))
            {

                temp = data["helpmenu_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            HelpMenuAd.AdFail = temp.ToLower();

            // Final Help Menu
            if (data.ContainsKey("helpmenu"))
            {

                temp = data["helpmenu"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            HelpMenuAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Help Menu: " + HelpMenuAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Help Menu: " + HelpMenuAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Help Menu: " + HelpMenuAd.AdFull);

            #endregion

            #region Records Menu

            // First Time Records Menu
            if (data.ContainsKey("recordsmenu_firsttime_daily"))
            {

                temp = data["recordsmenu_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            RecordsMenuAd.AdFirstTime = temp.ToLower();

            // Fail Records Menu
            if (data.ContainsKey("recordsmenu_fail"))
            {

                temp = data["recordsmenu_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            RecordsMenuAd.AdFail = temp.ToLower();

            // Final Records Menu
            if (data.ContainsKey("recordsmenu"))
            {

                temp = data["recordsmenu"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            RecordsMenuAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Record Menu: " + RecordsMenuAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Record Menu: " + RecordsMenuAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Record Menu: " + RecordsMenuAd.AdFull);

            #endregion

            #region Achievements

            // First Time Achievements Ads
            if (data.ContainsKey("achievement_firsttime_daily"))
            {

                temp = data["achievement_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            AchievementsAd.AdFirstTime = temp.ToLower();

            // Fail Achievements
            if (data.ContainsKey("achievement_fail"))
            {

                temp = data["achievement_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            AchievementsAd.AdFail = temp.ToLower();

            // Final Achievements
            if (data.ContainsKey("achievement"))
            {

                temp = data["achievement"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            // The achievement keys are read into AchievementsAd, which ShowFullScreenAd reaches
            // through the Achivements case.
            AchievementsAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Achievement Menu: " + AchievementsAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Achievement Menu: " + AchievementsAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Achievement Menu: " + AchievementsAd.AdFull);

            #endregion

            #region Missions

            // First Time Missions Ads
            if (data.ContainsKey("missions_firsttime_daily"))
            {

                temp = data["missions_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            MissionsAd.AdFirstTime = temp.ToLower();

            // Fail Missions
            if (data.ContainsKey("missions_fail"))
            {

                temp = data["missions_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            MissionsAd.AdFail = temp.ToLower();

            // Final Missions
            if (data.ContainsKey("missions"))
            {

                temp = data["missions"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            MissionsAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Missions Menu: " + MissionsAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Missions Menu: " + MissionsAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Missions Menu: " + MissionsAd.AdFull);

            #endregion

            #region Setting Menu

            // First Time Setting Menu
            if (data.ContainsKey("settingmenu_firsttime_daily"))
            {

                temp = data["settingmenu_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            SettingMenuAd.AdFirstTime = temp.ToLower();

            // Fail Setting Menu
            if (data.ContainsKey("settingmenu_fail"))
            {

                temp = data["settingmenu_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            SettingMenuAd.AdFail = temp.ToLower();

            // Final Setting Menu
            if (data.ContainsKey("settingmenu"))
            {

                temp = data["settingmenu"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            SettingMenuAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Setting Menu: " + SettingMenuAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Setting Menu: " + SettingMenuAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Setting Menu: " + SettingMenuAd.AdFull);

            #endregion

            #region Store Menu

            // First Time Store Menu
            if (data.ContainsKey("storemenu_firsttime_daily"))
            {

                temp = data["storemenu_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            StoreMenuAd.AdFirstTime = temp.ToLower();

            // Fail Store Menu
            if (data.ContainsKey("storemenu_fail"))
            {

                temp = data["storemenu_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            StoreMenuAd.AdFail = temp.ToLower();

            // Final Store Menu
            if (data.ContainsKey("storemenu"))
            {

                temp = data["storemenu"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            StoreMenuAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Store Menu: " + StoreMenuAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Store Menu: " + StoreMenuAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Store Menu: " + StoreMenuAd.AdFull);

            #endregion

            #region Daily Bonus Menu

            // First Time Daily Bonus Menu
            if (data.ContainsKey("dailybonus_firsttime_daily"))
            {

                temp = data["dailybonus_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            DailyBonusAd.AdFirstTime = temp.ToLower();

            // Fail Daily Bonus Menu
            if (data.ContainsKey("dailybonus_fail"))
            {

                temp = data["dailybonus_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            DailyBonusAd.AdFail = temp.ToLower();

            // Final Daily Bonus Menu
            if (data.ContainsKey("dailybonus"))
            {

                temp = data["dailybonus"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            DailyBonusAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Daily Bonus Menu: " + DailyBonusAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Daily Bonus Menu: " + DailyBonusAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Daily Bonus Menu: " + DailyBonusAd.AdFull);

            #endregion

            #region Profile

            // First Time Profile Menu
            if (data.ContainsKey("profile_firsttime_daily"))
            {

                temp = data["profile_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            ProfileAd.AdFirstTime = temp.ToLower();

            // Fail Profile Menu
            if (data.ContainsKey("profile_fail"))
            {

                temp = data["profile_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            ProfileAd.AdFail = temp.ToLower();

            // Final Profile Menu
            if (data.ContainsKey("profile"))
            {

                temp = data["profile"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            ProfileAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Profile: " + ProfileAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Profile: " + ProfileAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Profile: " + ProfileAd.AdFull);

            #endregion

            #region Free Coins

            // First Time Free Coins Menu
            if (data.ContainsKey("freecoins_firsttime_daily"))
            {

                temp = data["freecoins_firsttime_daily"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            FreeCoinsAd.AdFirstTime = temp.ToLower();

            // Fail Free Coins Menu
            if (data.ContainsKey("freecoins_fail"))
            {

                temp = data["freecoins_fail"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            FreeCoinsAd.AdFail = temp.ToLower();

            // Final Free Coins Menu
            if (data.ContainsKey("freecoins"))
            {

                temp = data["freecoins"].ToLower();

                if (string.IsNullOrEmpty(temp))
                    temp = "none";

            }
            else
                temp = "none";

            // FreeCoins is read like every other placement; ShowFullScreenAd is where it is
            // handled differently.
            FreeCoinsAd.AdFull = temp.ToLower();

            MyDebug.Log("AdsManager::SetAdsSettings ==> First Free Coins: " + FreeCoinsAd.AdFirstTime);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Fail Free Coins: " + FreeCoinsAd.AdFail);

            MyDebug.Log("AdsManager::SetAdsSettings ==> Final Free Coins: " + FreeCoinsAd.AdFull);

            #endregion

        }

    }

    /// <summary>
    /// Chooses the provider string for one screen, records its fail chain and sub-type, and hands
    /// the string to SplitAds. If the device is offline or the server turned full-screen ads off,
    /// nothing is shown and no FreeCoinsFail is posted.
    /// </summary>
    void ShowFullScreenAd(AdsPlaceArea gameScreen)
    {

        // If Internet connection not availble return, ads will not be loaded
        if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
        {

            MyDebug.Log("AdsManager::ShowFullScreenAds ==> Internet Connection not Available, returning");

            return;

        }

        // The ads-off and remove-ads check here is skipped for the FreeCoins placement only.
        if (gameScreen != AdsPlaceArea.FreeCoins)
        {

            if (AdServiceStatus == AdsStatus.Off || !PGS.PlayerProgress.IsShowAds)
            {

                MyDebug.Log("AdsManager::GetServices ==> Ads is Off or Remove Ads Purchased, cancel Event");

                return;

            }

        }

        if (!isFullScreenAd)
        {

            MyDebug.Log("AdsManager::ShowFullScreenAds ==> Full screen ads not configured, cancel Event");

            return;

        }

        // Both flags are reset for each request. A hide requested for an earlier ad does not carry
        // over, and only the FreeCoins case sets the free-coin flag again.
        isHideAds = false;

        isFreeCoinCalls = false;

        string tempData = "none";

        // The enum name, such as MainMenu, is what ShowAdMobAd and ShowAdColonyAd later parse back
        // to look up unit and zone IDs.
        adPlacement = gameScreen.ToString();

        MyDebug.Log(gameScreen + " " + adPlacement);

        switch (gameScreen)
        {

            case AdsPlaceArea.MainMenu:

                // The first-time string is used once if it is not none. For example, with
                // AdFirstTime chartboost and AdFull admob, the first request shows chartboost and
                // clears the flag, and later requests show admob.
                if (MainMenuAd.IsShowFirstTimeAd && MainMenuAd.AdFirstTime != "none")
                {

                    tempData = MainMenuAd.AdFirstTime;

                    MainMenuAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = MainMenuAd.AdFull;

                // failAds is overwritten on each request, so any fallback left over from an
                // earlier request is dropped.
                failAds = MainMenuAd.AdFail;

                isMoreGames = (MainMenuAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.PauseMenu:

                // Each placement has its own IsShowFirstTimeAd, so using the first-time ad on one
                // screen leaves the other screens untouched.
                if (PauseMenuAd.IsShowFirstTimeAd && PauseMenuAd.AdFirstTime != "none")
                {

                    tempData = PauseMenuAd.AdFirstTime;

                    PauseMenuAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = PauseMenuAd.AdFull;

                failAds = PauseMenuAd.AdFail;

                isMoreGames = (PauseMenuAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.GameOver:

                if (GameOverAd.IsShowFirstTimeAd && GameOverAd.AdFirstTime != "none")
                {

                    tempData = GameOverAd.AdFirstTime;

                    GameOverAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = GameOverAd.AdFull;

                failAds = GameOverAd.AdFail;

                isMoreGames = (GameOverAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.LevelSelection:

                if (LevelSelectionAd.IsShowFirstTimeAd && LevelSelectionAd.AdFirstTime != "none")
                {

                    tempData = LevelSelectionAd.AdFirstTime;

                    LevelSelectionAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = LevelSelectionAd.AdFull;

                failAds = LevelSelectionAd.AdFail;

                isMoreGames = (LevelSelectionAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.HelpMenu:

                if (HelpMenuAd.IsShowFirstTimeAd && HelpMenuAd.AdFirstTime != "none")
                {

                    tempData = HelpMenuAd.AdFirstTime;

                    HelpMenuAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = HelpMenuAd.AdFull;

                failAds = HelpMenuAd.AdFail;

                isMoreGames = (HelpMenuAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.RecordsMenu:

                if (RecordsMenuAd.IsShowFirstTimeAd && RecordsMenuAd.AdFirstTime != "none")
                {

                    tempData = RecordsMenuAd.AdFirstTime;

                    RecordsMenuAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = RecordsMenuAd.AdFull;

                failAds = RecordsMenuAd.AdFail;

                isMoreGames = (RecordsMenuAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.Achivements:

                if (AchievementsAd.IsShowFirstTimeAd && AchievementsAd.AdFirstTime != "none")
                {

                    tempData = AchievementsAd.AdFirstTime;

                    AchievementsAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = AchievementsAd.AdFull;

                failAds = AchievementsAd.AdFail;

                isMoreGames = (AchievementsAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.Missions:

                if (MissionsAd.IsShowFirstTimeAd && MissionsAd.AdFirstTime != "none")
                {

                    tempData = MissionsAd.AdFirstTime;

                    MissionsAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = MissionsAd.AdFull;

                failAds = MissionsAd.AdFail;

                isMoreGames = (MissionsAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.SettingMenu:

                if (SettingMenuAd.IsShowFirstTimeAd && SettingMenuAd.AdFirstTime != "none")
                {

                    tempData = SettingMenuAd.AdFirstTime;

                    SettingMenuAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = SettingMenuAd.AdFull;

                failAds = SettingMenuAd.AdFail;

                isMoreGames = (SettingMenuAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.StoreMenu:

                if (StoreMenuAd.IsShowFirstTimeAd && StoreMenuAd.AdFirstTime != "none")
                {

                    tempData = StoreMenuAd.AdFirstTime;

                    StoreMenuAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = StoreMenuAd.AdFull;

                failAds = StoreMenuAd.AdFail;

                isMoreGames = (StoreMenuAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.DailyBonus:

                if (DailyBonusAd.IsShowFirstTimeAd && DailyBonusAd.AdFirstTime != "none")
                {

                    tempData = DailyBonusAd.AdFirstTime;

                    DailyBonusAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = DailyBonusAd.AdFull;

                failAds = DailyBonusAd.AdFail;

                isMoreGames = (DailyBonusAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.Profile:

                if (ProfileAd.IsShowFirstTimeAd && ProfileAd.AdFirstTime != "none")
                {

                    tempData = ProfileAd.AdFirstTime;

                    ProfileAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = ProfileAd.AdFull;

                failAds = ProfileAd.AdFail;

                isMoreGames = (ProfileAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

            case AdsPlaceArea.FreeCoins:

                if (FreeCoinsAd.IsShowFirstTimeAd && FreeCoinsAd.AdFirstTime != "none")
                {

                    tempData = FreeCoinsAd.AdFirstTime;

                    FreeCoinsAd.IsShowFirstTimeAd = false;

                }
                else
                    tempData = FreeCoinsAd.AdFull;

                failAds = FreeCoinsAd.AdFail;

                // Only this case sets isFreeCoinCalls, so only free-coin requests can end in
                // FreeCoinsFail.
                isFreeCoinCalls = true;

                isMoreGames = (FreeCoinsAd.SubType == AdsSubType.MoreGames) ? true : false;

                break;

        }

        SplitAds(tempData);

    }

    /// <summary>
    /// Shows every provider in an underscore-separated list, one after another in the same call,
    /// rather than as a chain of fallbacks. For example, admob_chartboost requests an AdMob
    /// interstitial and then a Chartboost one. The string none splits into the single unknown name
    /// none, which sends FullScreenAd to the fallback.
    /// </summary>
    void SplitAds(string joinedString)
    {

        string[] providers = joinedString.Split(new char[] { '_' });

        foreach (string provider in providers)
            FullScreenAd(provider);

    }

    /// <summary>
    /// Dispatches one provider name after lowercasing it; unknown names, none included, run the
    /// placement's fail chain once.
    /// </summary>
    void FullScreenAd(string adToDisp)
    {

        MyDebug.Log("Ads Provider:" + adToDisp.ToLower());

        switch (adToDisp.ToLower())
        {

            case "chartboost":

                // Chartboost uses isMoreGames, which was taken from the current placement.
                ShowChartboostAd(isMoreGames);

                break;

            case "admob":

            case "admobinterstitial":

                // The screen name in adPlacement is passed, not a unit ID; ShowAdMobAd maps the
                // name to a unit ID.
                ShowAdMobAd(adPlacement);

                break;

            case "fuseboxx":

            case "fusebox":

                FuseBoxAnalytics.ShowAds();

                break;

            case "adcolony":

                // AdColony gets both the sub-type and the screen name, so it can choose between a
                // video zone and the V4VC zone.
                ShowAdColonyAd(isMoreGames, adPlacement);

                break;

            default:

                MyDebug.Log("AdModule " + adToDisp + " note implemetned in code");

                MyDebug.Log("failAds");

                // With no fallback left, only a free-coin request reports the failure; other
                // screens simply show nothing.
                if (failAds == "none")
                {

                    if (isFreeCoinCalls)
                    {

                        isFreeCoinCalls = false;

                        NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(null, "FreeCoinsFail"));

                    }

                }
                else
                {

                    // Seemless passing of datatype from string to string
                    tweekFailAds = string.Empty;

                    tweekFailAds = failAds;

                    // failAds is cleared before SplitAds runs, so if the fallback providers also
                    // fail or are unknown, the recursion reaches the none branch and stops. For
                    // example, with failAds admob: FullScreenAd(none) copies admob, clears
                    // failAds, then calls SplitAds(admob).
                    failAds = "none";

                    SplitAds(tweekFailAds);

                }

                break;

        }

    }

    /// <summary>
    /// Creates a smart banner at the bottom centre when the server's banner provider is admob; any
    /// other provider, none included, shows nothing.
    /// </summary>
    void ShowBannerAd(bool isLandscape)
    {

        // If Internet connection not availble return, ads will not be loaded
        if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
        {

            MyDebug.Log("AdsManager::ShowBannerAds ==> Internet Connection not Available, returning ");

            return;

        }

        // If Ads feature is off or remove all ads is purchased
        if (AdServiceStatus == AdsStatus.Off || !PGS.PlayerProgress.IsShowAds)
        {

            MyDebug.Log("AdsManager::ShowBannerAds ==> Ads is Off or Remove Ads Purchased, cancel Event");

            return;

        }

        if (!isBannerAd)
        {

            MyDebug.Log("AdsManager::ShowBannerAds ==> Banner Ads is not allowed from server, cancel event");

            return;

        }

        MyDebug.Log("AdsManager::ShowBannerAds ==> Banner Ad provider is: " + bannerAds);

        switch (bannerAds.ToLower())
        {

            case "admob":

                // The banner unit ID comes from the AdMob config, not from any placement.
                AdMobAndroid.createBanner(LoadXML.AdMobInfo.Android.BannerADID, AdMobAndroidAd.SMART_BANNER, AdMobAdPlacement.BottomCenter);

                break;

            default:

                break;

        }

    }
    void ShowRevMobAd()
    {
    }

    /// <summary>
    /// isMoreGames picks the more-apps wall over an interstitial; the result comes back through the
    /// Chartboost cache-failure and finish events.
    /// </summary>
    void ShowChartboostAd(bool isMoreGames)
    {

        MyDebug.Log("AdsManager::ShowFullScreenAds ==> Chartboost Ad");

        if (isMoreGames)
        {

            MyDebug.Log("AdsManager::ShowFullScreenAds ==> Chartboost App Wall");

            ChartboostAndroid.showMoreApps("None");

        }
        else
        {

            MyDebug.Log("AdsManager::ShowFullScreenAds ==> Chartboost Fullscreen");

            ChartboostAndroid.showInterstitial("default");

        }

    }

    /// <summary>
    /// Maps a screen name to an AdMob unit ID and shows an interstitial. It shows at once if one is
    /// already loaded, or after loading finishes, through InterstitialReceivedAdEvent.
    /// </summary>
    void ShowAdMobAd(string unitID)
    {

        placements = LoadXML.AdMobInfo.Android.Placenments;

        // An empty name falls back to the main menu.
        if (string.IsNullOrEmpty(unitID))
            unitID = "mainmenu";

        // Parsing ignores case, so mainmenu and MainMenu both work; a name that is not an
        // AdsPlaceArea member makes Enum.Parse throw.
        placeArea = (AdsPlaceArea)Enum.Parse(typeof(AdsPlaceArea), unitID, true);

        switch (placeArea)
        {

            case AdsPlaceArea.MainMenu:

                unitID = placements.MainMenu;

                break;

            case AdsPlaceArea.PauseMenu:

                unitID = placements.PauseMenu;

                break;

            case AdsPlaceArea.GameOver:

                unitID = placements.GameOver;

                break;

            case AdsPlaceArea.LevelSelection:

                unitID = placements.LevelSelection;

                break;

            case AdsPlaceArea.HelpMenu:

                unitID = placements.HelpMenu;

                break;

            case AdsPlaceArea.RecordsMenu:

                unitID = placements.RecordsMenu;

                break;

            case AdsPlaceArea.SettingMenu:

                unitID = placements.SettingMenu;

                break;

            case AdsPlaceArea.StoreMenu:

                unitID = placements.StoreMenu;

                break;

            case AdsPlaceArea.Profile:

                unitID = placements.Profile;

                break;

            case AdsPlaceArea.DailyBonus:

                unitID = placements.DailyBonus;

                break;

            case AdsPlaceArea.FreeCoins:

                unitID = placements.FreeCoins;

                break;

        }

        // A screen with no unit ID of its own uses the General unit; for example, an empty
        // StoreMenu entry requests placements.General.
        if (string.IsNullOrEmpty(unitID))
            unitID = placements.General;

        MyDebug.Log("Admob Unit ID: " + unitID);

        // When no interstitial is ready, the load event shows it later unless HideInterstitial was
        // called; a load failure runs the fail chain through InterstitialFailedToReceiveAdEvent.
        if (AdMobAndroid.isInterstitalReady())
            AdMobAndroid.displayInterstital();

        else
            AdMobAndroid.requestInterstital(unitID);

    }

    void ShowMobclixAd()
    {

    }

    /// <summary>
    /// Maps the screen name to an AdColony zone the same way ShowAdMobAd maps unit IDs, with
    /// General as the fallback zone. It then plays a video, or for more-games placements it offers
    /// the V4VC zone.
    /// </summary>
    void ShowAdColonyAd(bool isMoreGames, string zone)
    {

        placements = LoadXML.AdColonyInfo.Android.Placenments;

        if (string.IsNullOrEmpty(zone))
            zone = "mainmenu";

        placeArea = (AdsPlaceArea)Enum.Parse(typeof(AdsPlaceArea), zone, true);

        switch (placeArea)
        {

            case AdsPlaceArea.MainMenu:

                zone = placements.MainMenu;

                break;

            case AdsPlaceArea.PauseMenu:

                zone = placements.PauseMenu;

                break;

            case AdsPlaceArea.GameOver:

                zone = placements.GameOver;

                break;

            case AdsPlaceArea.LevelSelection:

                zone = placements.LevelSelection;

                break;

            case AdsPlaceArea.HelpMenu:

                zone = placements.HelpMenu;

                break;

            case AdsPlaceArea.RecordsMenu:

                zone = placements.RecordsMenu;

                break;

            case AdsPlaceArea.SettingMenu:

                zone = placements.SettingMenu;

                break;

            case AdsPlaceArea.StoreMenu:

                zone = placements.StoreMenu;

                break;

            case AdsPlaceArea.Profile:

                zone = placements.Profile;

                break;

            case AdsPlaceArea.DailyBonus:

                zone = placements.DailyBonus;

                break;

            case AdsPlaceArea.FreeCoins:

                zone = placements.FreeCoins;

                break;

        }

        if (string.IsNullOrEmpty(zone))
            zone = placements.General;

        MyDebug.Log("AdColony Zone ID: " + zone);

        // Plain videos use the placement's zone; if no video is available, the fail chain runs at
        // once instead of waiting for an event.
        if (!isMoreGames)
        {

            MyDebug.Log("AdsManager::ShowAdColonyAd ==> zone " + zone + " status is:" + AdColony.StatusForZone(zone));

            // Check if Zone, in this game we have not used any Virtual Currency verification system
            if (AdColony.IsVideoAvailable(zone))
            {

                MyDebug.Log("AdsManager::ShowAdColonyAd ==> Play AdColony Video1");

                AdColony.ShowVideoAd(zone);

            }
            else
            {

                MyDebug.Log("AdsManager::ShowAdColonyAd ==> Video1 Not Available for Zone " + zone);

                if (failAds == "none")
                {

                    if (isFreeCoinCalls)
                    {

                        isFreeCoinCalls = false;

                        NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(null, "FreeCoinsFail"));

                    }

                }
                else
                {

                    // Seemless passing of datatype from string to string
                    tweekFailAds = string.Empty;

                    tweekFailAds = failAds;

                    failAds = "none";

                    SplitAds(tweekFailAds);

                }

            }

        }
        else
        {

            // The V4VC branch always uses the configured V4VC zone, not the zone computed above.
            MyDebug.Log("AdsManager::ShowAdColonyAd ==> zone " + LoadXML.AdColonyInfo.Android.V4VCZone + " status is:" + AdColony.StatusForZone(LoadXML.AdColonyInfo.Android.V4VCZone));

            // Check if Zone, in this game we have used Virtual Currency verification system (V4VC) for global coins.
            if (AdColony.IsV4VCAvailable(LoadXML.AdColonyInfo.Android.V4VCZone))
            {

                MyDebug.Log("AdsManager::ShowAdColonyAd ==> Do V4VC");

                // The coin credit arrives later, in OnV4VCResult.
                AdColony.OfferV4VC(true, LoadXML.AdColonyInfo.Android.V4VCZone);

            }
            else
            {

                MyDebug.Log("AdsManager::ShowAdColonyAd ==> V4VC Not Available for Zone " + LoadXML.AdColonyInfo.Android.V4VCZone);

                if (failAds == "none")
                {

                    if (isFreeCoinCalls)
                    {

                        isFreeCoinCalls = false;

                        NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(null, "FreeCoinsFail"));

                    }

                }
                else
                {

                    // The chain is copied before failAds is cleared so it is not lost, as in
                    // FullScreenAd.
                    tweekFailAds = failAds;

                    failAds = "none";

                    SplitAds(tweekFailAds);

                }

            }

        }

    }

    void ShowInMobiAd()
    {
    }

    void ShowEveryplayAd(string placement)
    {

    }

    // Expected Functions Handlers -- AdMob
    void DismissingScreenEvent()
    {

        MyDebug.Log("AdsManager::DismissingScreenEvent");

    }

    void FailedToReceiveAdEvent(string error)
    {

        // Banner load failures only log; unlike interstitial failures, they do not run the fail
        // chain.
        MyDebug.Log("AdsManager::FailedToReceiveAdEvent ==> ERROR: " + error);

    }

    void LeavingApplicationEvent()
    {

        MyDebug.Log("AdsManager::LeavingApplicationEvent");

    }

    void PresentingScreenEvent()
    {

        MyDebug.Log("AdsManager::PresentingScreenEvent");

    }

    void ReceivedAdEvent()
    {

        MyDebug.Log("AdsManager::ReceivedAdEvent");

    }

    // Expected Function Handlers -- AdMob Interstitial
    void InterstitialDismissingScreenEvent()
    {

        MyDebug.Log("AdsManager" + "::InterstitialDismissingScreenEvent");

    }

    /// <summary>
    /// Runs the current request's fail chain once when an AdMob interstitial fails to load; with no
    /// chain left, a free-coin request posts FreeCoinsFail.
    /// </summary>
    void InterstitialFailedToReceiveAdEvent(string error)
    {

        MyDebug.Log("AdsManager:: InterstitialFailedToReceiveAdEvent ==> ERROR:" + error);

        if (failAds == "none")
        {

            if (isFreeCoinCalls)
            {

                isFreeCoinCalls = false;

                NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(null, "FreeCoinsFail"));

            }

        }
        else
        {

            // Seemless passing of datatype from string to string
            tweekFailAds = string.Empty;

            tweekFailAds = failAds;

            failAds = "none";

            SplitAds(tweekFailAds);

        }

    }

    void InterstitialLeavingApplicationEvent()
    {

        MyDebug.Log("AdsManager:: InterstitialLeavingApplicationEvent");

    }

    void InterstitialPresentingScreenEvent()
    {

        MyDebug.Log("AdsManager:: InterstitialPresentingScreenEvent");

    }

    /// <summary>
    /// Displays each interstitial as soon as it has loaded and posts AdsAward with
    /// AdMobInterstitial. If HideInterstitial was called since the last request, the loaded ad is
    /// skipped once and the flag is cleared instead.
    /// </summary>
    void InterstitialReceivedAdEvent()
    {

        MyDebug.Log("AdsManager:: InterstitialReceivedAdEvent");

        if (isHideAds)
        {

            isHideAds = false;

            return;

        }

        AdMobAndroid.displayInterstital();

        // AdsAward is posted when the ad is displayed, not when it is closed.
        NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(this, "AdsAward", "AdMobInterstitial"));

    }

    // Chartboost Events
    void ChartboostCacheInterstitialFailedEvent(string error)
    {

        // An interstitial cache failure takes the same fail-chain step as an AdMob interstitial
        // failure.
        MyDebug.Log("AdsManager::ChartboostCacheInterstitialFailedEvent ==> Chartboost failed Interstitial: " + error);

        if (failAds == "none")
        {

            if (isFreeCoinCalls)
            {

                isFreeCoinCalls = false;

                NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(null, "FreeCoinsFail"));

            }

        }
        else
        {

            // Seemless passing of datatype from string to string
            tweekFailAds = String.Empty;

            tweekFailAds = failAds;

            failAds = "none";

            SplitAds(tweekFailAds);

        }

    }

    /// <summary>
    /// AdsAward for Chartboost is posted when the interstitial finishes.
    /// </summary>
    void ChartboostFinishInterstitialEvent(string location, string message)
    {

        MyDebug.Log("AdsManager::ChartboostFinishInterstitialEvent ==> Chartboost finish Interstitial: " + message);

        NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(this, "AdsAward", "Chartboost"));

    }

    /// <summary>
    /// Caching displays nothing here; it only uses up a pending hide request.
    /// </summary>
    void ChartboostCacheInterstitialEvent(string location)
    {

        MyDebug.Log("AdsManager::ChartboostCacheInterstitialEvent ==> Chartboost cache Interstitial: " + location);

        if (isHideAds)
        {

            isHideAds = false;

            return;

        }

    }

    /// <summary>
    /// A more-apps cache failure takes the same fail-chain step.
    /// </summary>
    void ChartboostCacheMoreAppsFailedEvent(string error)
    {

        MyDebug.Log("AdsManager::Chartboost ==> failed MoreApps:");
        if (failAds == "none")
        {

            if (isFreeCoinCalls)
            {

                isFreeCoinCalls = false;

                NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(null, "FreeCoinsFail"));

            }

        }
        else
        {

            // Seemless passing of datatype from string to string
            tweekFailAds = String.Empty;

            tweekFailAds = failAds;

            failAds = "none";

            SplitAds(tweekFailAds);

        }

    }

    /// <summary>
    /// Finishing the more-apps wall posts the same Chartboost AdsAward as an interstitial does.
    /// </summary>
    void ChartboostFinishMoreAppsEvent(string location, string message)
    {

        MyDebug.Log("AdsManager::ChartboostFinishMoreAppsEvent ==> Chartboost finish MoreApps: " + message);

        NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(this, "AdsAward", "Chartboost"));

    }

    void ChartboostCacheMoreAppsEvent(string location)
    {

        MyDebug.Log("AdsManager::ChartboostCacheMoreAppsEvent ==> Chartboost Cache MoreApps:");

        if (isHideAds)
        {

            isHideAds = false;

            return;

        }

    }

    /// <summary>
    /// The rewarded-video events only log; they neither award coins nor run the fail chain.
    /// </summary>
    void ChartboostCacheRewardedVideoEvent(string location)
    {

        MyDebug.Log("AdsManager::ChartboostCacheRewardedVideoEvent => Chartboost Cache Video Ad for location: " + location);

    }

    void ChartboostFailToLoadRewardedVideoEvent(string location)
    {

        MyDebug.Log("AdsManager::ChartboostFailToLoadRewardedVideoEvent => Chartboost Fail to Cache Video Ad for location: " + location);

    }

    void ChartboostFinishRewardedVideoEvent(string location, string message)
    {

        MyDebug.Log("AdsManager::ChartboostFinishRewardedVideoEvent => Chartboost Finish Video Ad for location: " + location + " with message: " + message);

    }

    void ChartboostCompleteRewardedVideoEvent(int reward)
    {

        MyDebug.Log("AdsManager::ChartboostCompleteRewardedVideoEvent => Chartboost Reward for Video Ad, Reward Unit: " + reward);

    }

    void ChartboostFailToLoadUrlEvent(string url)
    {

        MyDebug.Log("AdsManager::ChartboostFailToLoadUrlEvent => Chartboost fail to load URL: " + url);

    }

    //AdColony Events
    void OnVideoStarted()
    {

        // Pauses the game for the video; OnVideoFinished unpauses it at its end, whether or not an
        // ad was shown.
        MyDebug.Log("AdsManager::OnVideoStarted ==> On Video Started");

        IxlaVel.Gaming.Engine.GameEngine.PauseGame(true);

    }

    /// <summary>
    /// Finishing without showing an ad runs the fail chain, and finishing with one posts AdsAward
    /// for AdColony.
    /// </summary>
    void OnVideoFinished(bool isAdShown)
    {

        MyDebug.Log("AdsManager::OnVideoFinished ==> On Video Finished, and Ad was shown: " + isAdShown);

        if (!isAdShown)
        {

            if (failAds == "none")
            {

                if (isFreeCoinCalls)
                {

                    isFreeCoinCalls = false;

                    NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(null, "FreeCoinsFail"));

                }


            }
            else
            {

                // Seemless passing of datatype from string to string
                tweekFailAds = String.Empty;

                tweekFailAds = failAds;

                failAds = "none";

                SplitAds(tweekFailAds);

            }

        }
        else
        {

            NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(this, "AdsAward", "AdColony"));

        }

        // Runs on both paths, after any fallback provider has been started.
        IxlaVel.Gaming.Engine.GameEngine.UnPauseGame();

    }

    /// <summary>
    /// A successful V4VC result adds the reported amount to the player's coins and saves at once;
    /// for example, an amount of 50 on 200 coins gives 250.
    /// </summary>
    void OnV4VCResult(bool success, string name, int amount)
    {

        if (success)
        {

            MyDebug.Log("AdsManager::OnV4VCResult ==> V4VC SUCCESS: name = " + name + ", amount = " + amount);

            PGS.PlayerProgress.Coins += amount;

            PGS.SavePlayerPreferences();

        }
        else
            MyDebug.LogWarning("AdsManager::OnV4VCResult ==> V4VC FAILED!");

    }

    /// <summary>
    /// Availability changes only log; ShowAdColonyAd checks availability itself when a video is
    /// requested.
    /// </summary>
    void OnAdAvailabilityChange(bool avail, string zoneID)
    {

        MyDebug.Log("AdsManager::OnAdAvailabilityChange ==> Ad Availability Changed to available=" + avail + " In zone: " + zoneID);

    }

    #endregion

}
