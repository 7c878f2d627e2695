/*
 * Drives the ad manager through the headless host, with Service.AdSettings setting the text the
 * settings fetch receives. StartAds can preset the local settings file, loads the first scene and
 * steps three frames. It hooks counters onto the init and session callbacks only after those
 * frames, so nothing initialised during scene start is recorded. EnterGame posts ReadXMLFromWeb to
 * set off the fetch. The tests then check the local file, the placement fields of AdsManager and
 * the calls the provider classes record.
 */
using System.Collections.Generic;
using System.IO;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : GameTest
    {
        /// <summary>
        /// Expected local file after a first start; its gameover_firsttime_daily:chartboost and
        /// gameover:admob give GameOverAd.AdFirstTime "chartboost" and AdFull "admob", as checked
        /// before any fetch applies.
        /// </summary>
        const string Bundled = "<AdsSettings>bannerad:yes,banneradtype:admob,fullscreenad:yes,mainmenu:chartboost,mainmenu_fail:adcolony,gameover_firsttime_daily:chartboost,gameover:admob,gameover_fail:fuseboxx</AdsSettings>";
        const string AdMobInterstitial = "ADMOB_INTERSTITIAL_ID_PLACEHOLDER", V4VCZone = "ADCOLONY_V4VC_ZONE_PLACEHOLDER";

        /// <summary>
        /// Provider names in the order SingleAdInitialized reports them; allInits counts
        /// AllAdsInitialized and sessions counts FuseBox session starts.
        /// </summary>
        readonly List<string> inits = new List<string>();
        int allInits, sessions;

        string LocalFile
        {
            get { return Path.Combine(DataPath, "PreLoadAdsSettings.xml"); }
        }

        // The first scene holds AdsManager and FuseBoxAnalytics, kept across scenes.
        AdsManager StartAds(string localSettings = null)
        {
            // File.WriteAllText does not create folders, so the folder must exist before a preset
            // is written.
            Directory.CreateDirectory(DataPath);
            if (localSettings != null)
            {
                File.WriteAllText(LocalFile, localSettings);
            }
            Application.LoadLevel(Example.Scenes.First);
            Host.Step(3);
            AdsManager.SingleAdInitialized = name => inits.Add(name);
            AdsManager.AllAdsInitialized = () => allInits++;
            FuseAPI.SessionStartReceived += () => sessions++;
            return AdsManager.Instance;
        }

        // What the profile screen does on entering the game while ads are shown.
        static void EnterGame()
        {
            NotificationCentre.PostNotification(null, "ReadXMLFromWeb");
            Host.Step(2);
        }

        int AdRequests()
        {
            // Substring match, so any Adapi call counts whatever its query string.
            return Service.Requests.FindAll(url => url.Contains("/Sync.asmx/Adapi")).Count;
        }

        [Fact]
        public void FirstStartCopiesTheBundledSettings()
        {
            Assert.NotNull(StartAds());
            Assert.Equal(Bundled, File.ReadAllText(LocalFile).Trim());
        }

        [Fact]
        public void OnlyAMissingOrEmptyLocalFileIsReplaced()
        {
            StartAds("");
            Assert.Equal(Bundled, File.ReadAllText(LocalFile).Trim());
            File.WriteAllText(LocalFile, "<a>bannerad:no</a>");
            // No frame is stepped, so only what runs while the component is added (Awake and
            // OnEnable in the headless World) can touch the file, and the hand-written settings
            // must survive it.
            new GameObject("AdsManager").AddComponent<AdsManager>();
            Assert.Equal("<a>bannerad:no</a>", File.ReadAllText(LocalFile));
        }

        [Fact]
        public void ReadXMLFromWebAppliesLocalWaitsForNetworkThenFetchesSavesAndApplies10sLater()
        {
            string fetched = "<AdsSettings>fullscreenad:yes,gameover:adcolony</AdsSettings>";
            Service.AdSettings = fetched;
            Host.InternetReachable = false;
            // Offline, the profile scene enters the game as a guest, which posts ReadXMLFromWeb.
            AdsManager ads = StartAds();
            // The main menu already uses the local settings, hence chartboost and admob from
            // Bundled.
            Assert.True(RunUntil(() => Application.loadedLevelName == "mainmenu", 5f));
            Assert.Equal("chartboost", ads.GameOverAd.AdFirstTime);
            Assert.Equal("admob", ads.GameOverAd.AdFull);
            Host.Run(5f);
            Assert.Equal(0, AdRequests());

            Host.InternetReachable = true;
            // Once online, one request must arrive within twelve seconds; the fetched text is
            // saved at once, but GameOverAd still holds the local value.
            Assert.True(RunUntil(() => AdRequests() == 1, 12f));
            Assert.Contains(Service.Requests, url => url.EndsWith("/Sync.asmx/Adapi?Key=YOUR_ADS_API_KEY&appcode=ADS_APP_CODE_PLACEHOLDER"));
            Assert.Equal(fetched, File.ReadAllText(LocalFile));
            Assert.Equal("admob", ads.GameOverAd.AdFull);

            // Just past ten more seconds the fetched text applies: gameover:adcolony sets AdFull,
            // the absent gameover_firsttime_daily and mainmenu keys fall back to "none", and no
            // second request goes out.
            Host.Run(10.2f);
            Assert.Equal("adcolony", ads.GameOverAd.AdFull);
            Assert.Equal("none", ads.GameOverAd.AdFirstTime);
            Assert.Equal("none", ads.MainMenuAd.AdFull);
            Assert.Equal(1, AdRequests());
        }

        [Fact]
        public void AnErrorAnswerKeepsTheSavedSettings()
        {
            // A null answer leaves the saved file as bundled and the placement still admob after
            // 11 seconds.
            Service.AdSettings = null;
            AdsManager ads = StartAds();
            EnterGame();
            Assert.Equal(1, AdRequests());
            Assert.Equal(Bundled, File.ReadAllText(LocalFile).Trim());
            Host.Run(11f);
            Assert.Equal("admob", ads.GameOverAd.AdFull);
        }

        [Fact]
        public void AdsOffOrRemovedByPurchaseFetchAndShowNothing()
        {
            Service.AdSettings = Bundled;
            AdsManager ads = StartAds();
            // Ads turned off in the player progress, and then the service status set to Off, must
            // each stop the fetch, provider starts and every show request.
            PGS.PlayerProgress.IsShowAds = false;
            EnterGame();
            ads.ShowAds(AdsType.Banner);
            ads.ShowAds(AdsPlaceArea.GameOver);

            PGS.PlayerProgress.IsShowAds = true;
            ads.AdServiceStatus = AdsStatus.Off;
            EnterGame();
            ads.ShowAds(AdsType.Banner);
            ads.ShowAds(AdsPlaceArea.MainMenu);
            Host.Run(11f);

            Assert.Equal(0, AdRequests());
            Assert.Empty(inits);
            Assert.Empty(AdMobAndroid.Calls);
            Assert.Empty(ChartboostAndroid.Calls);
            // The capital "None", unlike the lowercase "none" that applied settings give, shows
            // that not even the local settings were applied.
            Assert.Equal("None", ads.GameOverAd.AdFull);
        }

        [Fact]
        public void SettingsSetSwitchesAndPlacementsWithTheirDefaults()
        {
            // Traced: dual_mainmenu:AdColony wins over mainmenu:chartboost and is lowercased, the
            // empty pausemenu_fail gives "none", achievement:admob fills AchievementsAd, and
            // HelpMenuAd with no key gives "none".
            AdsManager ads = StartAds("<s>bannerad:Yes,banneradtype:admob,fullscreenad:yes,mainmenu:chartboost,dual_mainmenu:AdColony,pausemenu_fail:,achievement:admob</s>");
            EnterGame();

            Assert.Equal("adcolony", ads.MainMenuAd.AdFull);
            Assert.Equal("none", ads.MainMenuAd.AdFirstTime);
            Assert.Equal("none", ads.PauseMenuAd.AdFail);
            Assert.Equal("admob", ads.AchievementsAd.AdFull);
            Assert.Equal("none", ads.HelpMenuAd.AdFull);
            // With bannerad written as Yes the banner makes no AdMob call, whereas Bundled's
            // lowercase yes creates one in the banner test below.
            ads.ShowAds(AdsType.Banner);
            Assert.Empty(AdMobAndroid.Calls);
        }

        [Fact]
        public void InitAdEnginesStartsEachNamedProviderOnceWithTheConfigIds()
        {
            // A null answer keeps the preset file in force; a blank Chartboost signature keeps
            // Chartboost from starting, so chartboost_admob starts only AdMob, beside FuseBoxx and
            // AdColony.
            Service.AdSettings = null;
            string signature = LoadXML.ChartboostInfo.Android.AppSignature;
            LoadXML.ChartboostInfo.Android.AppSignature = "";
            LoadXML.AdColonyInfo.Android.Placenments.PauseMenu = "ZONE_PAUSE";
            StartAds("<s>fullscreenad:yes,mainmenu:chartboost_admob,gameover:adcolony,pausemenu:fuseboxx</s>");
            EnterGame();
            Assert.Equal(new[] { "AdMob", "FuseBoxx", "AdColony" }, inits);
            Assert.Null(ChartboostAndroid.AppId);
            Assert.Equal(new[] { "ADCOLONY_ZONE_GENERAL_PLACEHOLDER", "ZONE_PAUSE", "ADCOLONY_ZONE_GAMEOVER_PLACEHOLDER", V4VCZone, "YOUR_ADCOLONY_ZONE_ID" }, AdColony.Zones);
            Assert.Equal("ADCOLONY_APP_ID_PLACEHOLDER", AdColony.AppId);
            Assert.Equal("FUSEBOXX_APP_ID_PLACEHOLDER", FuseAPI.SessionAppId);

            // With the signature restored, the second pass adds Chartboost and FuseBoxx again
            // without restarting AdMob or AdColony; AllAdsInitialized fires once per pass and the
            // session starts once.
            LoadXML.ChartboostInfo.Android.AppSignature = signature;
            EnterGame();
            Host.Run(11f);
            Assert.Equal(new[] { "AdMob", "FuseBoxx", "AdColony", "Chartboost", "FuseBoxx" }, inits);
            Assert.Equal("CHARTBOOST_APP_ID_PLACEHOLDER", ChartboostAndroid.AppId);
            Assert.Equal(2, allInits);
            Assert.Equal(1, sessions);
            Assert.Contains(FuseAPI.Events, e => e.Name == "GameLaunch" && e.Data.ContainsKey("Language"));
        }

        [Fact]
        public void BannerAndFullScreenFirstTimeThenNormalThenFallback()
        {
            Service.AdSettings = null;
            AdsManager ads = StartAds();
            EnterGame();

            // Bundled's bannerad:yes and banneradtype:admob create and then hide the banner; these
            // calls fill indexes 0 and 1, so the interstitial request is read at index 2.
            ads.ShowAds(AdsType.Banner);
            ads.DestroyBannerAd();
            Assert.Equal(new[] { "createBanner ADMOB_BANNER_ID_PLACEHOLDER SMART_BANNER BottomCenter", "hideBanner True" }, AdMobAndroid.Calls);

            // First time: Chartboost, no fill, so the FuseBox fallback, which has no ad either.
            ads.ShowAds(AdsPlaceArea.GameOver);
            Assert.Equal(new[] { "showInterstitial default" }, ChartboostAndroid.Calls);
            Assert.Equal(0, FuseAPI.AdsShown);

            // Then the normal AdMob ad on the General unit; no fill, and the FuseBox fallback delivers.
            FuseAPI.TestSetAdAvailable(true);
            ads.ShowAds(AdsPlaceArea.GameOver);
            Assert.Equal("requestInterstital " + AdMobInterstitial, AdMobAndroid.Calls[2]);
            Assert.Equal(1, FuseAPI.AdsShown);
            // The first-time Chartboost ad is not requested again on the second game over.
            Assert.Single(ChartboostAndroid.Calls);

            // Once AdMob has the unit ready, its ad shows and the FuseBox fallback is not used.
            AdMobAndroid.TestSetAvailable(AdMobInterstitial);
            ads.ShowAds(AdsPlaceArea.GameOver);
            Assert.Equal(new[] { AdMobInterstitial }, AdMobAndroid.Shown);
            Assert.Equal(1, FuseAPI.AdsShown);
        }

        [Fact]
        public void MoreGamesAndAdColonyVideosWithTheirResults()
        {
            Service.AdSettings = null;
            AdsManager ads = StartAds("<s>fullscreenad:yes,mainmenu:chartboost,gameover:adcolony,gameover_fail:chartboost</s>");
            EnterGame();
            ads.MainMenuAd.SubType = AdsSubType.MoreGames;
            ads.ShowAds(AdsPlaceArea.MainMenu);
            Assert.Equal(new[] { "showMoreApps None" }, ChartboostAndroid.Calls);

            // No video in the zone: the fallback once.
            ads.ShowAds(AdsPlaceArea.GameOver);
            Assert.Equal(new[] { "video ADCOLONY_ZONE_GAMEOVER_PLACEHOLDER" }, AdColony.Requests);
            Assert.Equal("showInterstitial default", ChartboostAndroid.Calls[1]);

            AdColony.TestSetAvailable("ADCOLONY_ZONE_GAMEOVER_PLACEHOLDER");
            ads.ShowAds(AdsPlaceArea.GameOver);
            Assert.False(GameEngine.IsPaused);

            // Rewarded video: the V4VC zone, and the reward goes to the coins.
            float coins = PGS.PlayerProgress.Coins;
            AdColony.TestSetAvailable(V4VCZone, "Coins", 25);
            // The same MoreGames subtype that opens Chartboost's more-apps page plays the rewarded
            // V4VC zone on an AdColony placement, adding its 25 Coins to the player's coins.
            ads.GameOverAd.SubType = AdsSubType.MoreGames;
            ads.ShowAds(AdsPlaceArea.GameOver);
            Assert.Equal(new[] { "video ADCOLONY_ZONE_GAMEOVER_PLACEHOLDER", "v4vc " + V4VCZone }, AdColony.Shown);
            Assert.Equal(coins + 25, PGS.PlayerProgress.Coins);
        }
    }
}
