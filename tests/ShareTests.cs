/*
 * Drives the share window through the game's own start: load the first scene, tap past
 * registration to the main menu, then call Share on PGS.SYNONORShare and wait until the window's
 * local y reaches 0. Each test then taps one of the window's buttons and checks what the host-side
 * fakes recorded: Facebook share dialogs, Twitter logins and posts, mail composers, alert texts,
 * and FuseAPI "ShareData" events counted per network. A ButtonSwitches object, created after the
 * menu loads and before Share, records the DisableButtons and EnableButtons notifications so their
 * order can be asserted. Service replies are fed back through the HostAnswer and HostSignIn calls.
 */
using System.Collections.Generic;
using Example;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The first scene's share window (SocialShare on "IxlaVelShare"), opened from the main menu, its buttons tapped through "Sharecam".</summary>
    public class ShareTests : GameTest
    {
        /// <summary>
        /// The expectations reuse these: a tweet is Message + Link with nothing between, the mail
        /// body joins them with "&lt;br/&gt;url : ", and the Facebook dialog takes Icon as its
        /// picture but PGS.ApplicationURL, not Link, as its link.
        /// </summary>
        const string Message = "I drove 1200 miles!", Link = "http://www.gamestudio.example/score", Icon = "http://www.gamestudio.example/icon.png";

        /// <summary>Records the buttons' switching, as every engine button hears it.</summary>
        public class ButtonSwitches : MonoBehaviour
        {
            /// <summary>
            /// Names are appended in arrival order, so comparing against an array checks both order
            /// and repeats: a second DisableButtons would fail the first test.
            /// </summary>
            public List<string> Heard = new List<string>();

            /// <summary>
            /// Awake runs during AddComponent, so only notifications posted after the Switches
            /// object is made are heard; OpenShareWindow therefore creates it after the main menu
            /// loads and just before Share.
            /// </summary>
            void Awake()
            {
                NotificationCentre.AddObserver(this, "DisableButtons");
                NotificationCentre.AddObserver(this, "EnableButtons");
            }

            void DisableButtons() { Heard.Add("DisableButtons"); }

            void EnableButtons() { Heard.Add("EnableButtons"); }
        }

        /// <summary>
        /// Set afresh by each OpenShareWindow call and null in a test until then.
        /// </summary>
        ButtonSwitches switches;

        static Transform Window
        {
            // Looked up by path on every read, so it finds the window under the kept IxlaVelShare
            // object in whichever scene is loaded; if the path is absent Find returns null and
            // reading transform throws.
            get { return GameObject.Find("IxlaVelShare/ShareWindow").transform; }
        }

        // The program's way in (first scene, "Register Later", main menu), then the menu's call of Share.
        void OpenShareWindow()
        {
            Application.LoadLevel(Scenes.First);
            // The button only exists after frames have run, so the test steps until Find sees it
            // before tapping.
            Assert.True(RunUntil(() => GameObject.Find("11_RegisterLetter") != null));
            Tap("11_RegisterLetter");
            Assert.True(RunUntil(() => Application.loadedLevelName == "mainmenu"));
            switches = new GameObject("Switches").AddComponent<ButtonSwitches>();
            PGS.SYNONORShare.Share(Message, Link, "Score", Icon);
            // Waits up to 3 s for y to equal exactly 0, so the slide-in must finish on 0 rather
            // than near it; the back test uses -150 as the slid-out position.
            Assert.True(RunUntil(() => Window.localPosition.y == 0f, 3f));
        }

        static List<string> AlertMessages()
        {
            // Alert texts in the order they were raised, so tests can compare whole sequences.
            return EtceteraAndroid.Alerts.ConvertAll(a => a.Message);
        }

        static int ShareEvents(string network)
        {
            // Only successful posts are expected to add one event here; cancelled, failed and
            // offline attempts must leave the count at 0.
            return FuseAPI.Events.FindAll(e => e.Name == "ShareData" && (string)e.Data["post"] == network).Count;
        }

        [Fact]
        public void ShareSlidesTheWindowInPausesAndDisablesButtons()
        {
            OpenShareWindow();

            // A time scale of 0 freezes the game while the window is open; the back test expects 1
            // again afterwards.
            Assert.Equal(0f, Time.timeScale);
            Assert.True(GameEngine.IsPaused && _SocialShare.IsShareOn);
            Assert.Equal("Social", GameEngine.CurrentLayer);
            // Only DisableButtons, once: EnableButtons must not be heard while the window is open.
            Assert.Equal(new[] { "DisableButtons" }, switches.Heard);
            Assert.Equal("TWITTER_CONSUMER_KEY_PLACEHOLDER", TwitterAndroid.ConsumerKey);
            Assert.Equal("TWITTER_CONSUMER_SECRET_PLACEHOLDER", TwitterAndroid.ConsumerSecret);
        }

        [Fact]
        public void FacebookOpensTheShareDialogAndAPostIsConfirmed()
        {
            OpenShareWindow();
            Tap("FBBut");

            // Assert.Single fails on zero or on several dialogs, so one tap must open exactly one.
            Dictionary<string, object> dialog = Assert.Single(FacebookAndroid.ShareDialogs);
            Assert.Equal(PGS.ApplicationURL, dialog["link"]);
            Assert.Equal("Driving Game", dialog["caption"]);
            Assert.Equal("Driving Game", dialog["name"]);
            Assert.Equal(Icon, dialog["picture"]);
            Assert.Equal(Message, dialog["description"]);
            // The answer "post" counts as success: one "Message successfully posted" alert and one
            // Facebook ShareData event follow.
            Assert.True(FacebookAndroid.HostAnswerShareDialog("post"));
            Assert.Equal(new[] { "Message successfully posted" }, AlertMessages());
            Assert.Equal(1, ShareEvents("Facebook"));
        }

        [Fact]
        public void TwitterPostsTheMessageAndLinkWhenLoggedIn()
        {
            OpenShareWindow();
            // Signing in before the tap makes the tweet go out at once, with no login dialog as in
            // the last test.
            TwitterAndroid.HostSignIn("driver1");
            Tap("TweetBut");

            Assert.Equal(new[] { Message + Link }, TwitterAndroid.Posts);
            Assert.True(TwitterAndroid.HostAnswerPost(true));
            Assert.Equal(new[] { "Message successfully posted" }, AlertMessages());
            Assert.Equal(1, ShareEvents("Twitter"));
        }

        [Fact]
        public void MailOpensTheComposerWithTheAppNameMessageAndLink()
        {
            OpenShareWindow();
            Tap("MailBut");

            EtceteraAndroid.Mail mail = Assert.Single(EtceteraAndroid.Mails);
            Assert.Equal("Driving Game", mail.Subject);
            Assert.Equal(Message + "<br/>url : " + Link, mail.Body);
        }

        [Fact]
        public void BackSlidesTheWindowOutResumesAndEnablesButtons()
        {
            OpenShareWindow();
            Tap("BackBut");
            // Both the slide to -150 and share switched off must hold within 3 s.
            Assert.True(RunUntil(() => Window.localPosition.y == -150f && !_SocialShare.IsShareOn, 3f));

            Assert.Equal(1f, Time.timeScale);
            Assert.False(GameEngine.IsPaused);
            Assert.Equal("Base", GameEngine.CurrentLayer);
            Assert.Equal(new[] { "DisableButtons", "EnableButtons" }, switches.Heard);
            // The purchase call shows the menu's buttons respond again once EnableButtons has been
            // posted.
            Tap("BuyNoAds");
            Assert.NotEmpty(GoogleIAB.Calls);
        }

        [Fact]
        public void FacebookResultKeysTellCancelFromAFailedPost()
        {
            OpenShareWindow();
            Tap("FBBut");
            // "cancel" yields "Sharing Cancelled" while a null answer on a second dialog yields
            // "Message posting fail"; neither adds a ShareData event.
            FacebookAndroid.HostAnswerShareDialog("cancel");
            Tap("FBBut");
            FacebookAndroid.HostAnswerShareDialog(null);

            Assert.Equal(new[] { "Sharing Cancelled", "Message posting fail" }, AlertMessages());
            Assert.Equal(0, ShareEvents("Facebook"));
        }

        [Fact]
        public void OfflineEveryShareButtonOnlyAlerts()
        {
            OpenShareWindow();
            // Set after the window is open, so only the button taps meet the missing connection;
            // the sign-in means the tweet button would otherwise post, so each of the three taps
            // must stop at one alert.
            Host.InternetReachable = false;
            TwitterAndroid.HostSignIn("driver1");
            Tap("FBBut");
            Tap("TweetBut");
            Tap("MailBut");

            Assert.Equal(3, AlertMessages().FindAll(m => m == "Internet connection not available").Count);
            Assert.Empty(FacebookAndroid.ShareDialogs);
            Assert.Empty(TwitterAndroid.Posts);
            Assert.Empty(EtceteraAndroid.Mails);
        }

        [Fact]
        public void TwitterLogsInFirstAndAFailedPostAlerts()
        {
            OpenShareWindow();
            Tap("TweetBut");
            // Without a signed-in user the first tap opens one login dialog and posts nothing.
            Assert.Equal(1, TwitterAndroid.LoginDialogs);
            Assert.Empty(TwitterAndroid.Posts);

            TwitterAndroid.HostSignIn("driver1");
            Tap("TweetBut");
            // A false answer gives the "Twitter post fail" alert and no event.
            TwitterAndroid.HostAnswerPost(false);
            Assert.Equal(new[] { "Twitter post fail" }, AlertMessages());
            Assert.Equal(0, ShareEvents("Twitter"));
        }
    }
}
