/*
 * Checks the start-up path run from the first scene: PGS reads a saved login, counts FuseAPI
 * launch events, looks up device and IP details, and moves on to a profile scene chosen by screen
 * shape. Start loads the first scene and steps frames, recording each scene change, until the
 * wanted profile scene appears. Restart clears the static fields of the assembly that holds PGS
 * and resets the host, so a following Start acts as a new launch reading the same saved player
 * data; the saved-login and download-count tests depend on this order of Start, Restart, Start.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start-up job: PGS in the first scene loads the saved login, looks up the device and opens the profile scene.</summary>
    public class StartupTests : GameTest
    {
        /// <summary>Loads the first scene and steps until a profile scene is reached; returns the scenes it went through.</summary>
        static List<string> Start(string profileScene = "ProfileUILandscape")
        {
            List<string> scenes = new List<string>();
            Application.LoadLevel(Example.Scenes.First);
            Assert.True(RunUntil(() =>
            {
                // A name is added only when it differs from the last one recorded, so a scene
                // lasting many frames appears once; frames in first, first, VideoPlay,
                // ProfileUILandscape give [first, VideoPlay, ProfileUILandscape].
                if (scenes.Count == 0 || scenes[scenes.Count - 1] != Application.loadedLevelName)
                {
                    scenes.Add(Application.loadedLevelName);
                }
                return scenes.Contains(profileScene);
            }), "scenes: " + string.Join(", ", scenes));
            return scenes;
        }

        /// <summary>A new run of the program on the same data folder.</summary>
        static void Restart()
        {
            ResetStatics(typeof(PGS).Assembly);
            Host.Reset();
        }

        static int Count(string fuseEvent)
        {
            // The second test expects 0 Download events after a Restart, so these counts cover
            // only the current run.
            return FuseAPI.Events.FindAll(e => e.Name == fuseEvent).Count;
        }

        [Fact]
        public void TheSavedLoginIsLoadedAndTheProfileSceneOpens()
        {
            Service.AddAccount("ann@example.com", "secret1", "Ann", "Lee");
            // The login as the game saves it, under the key the scene's PGS carries.
            Application.LoadLevel(Example.Scenes.First);
            // The scene's PGS carries the key the next launch reads with, so the login saved here
            // is written with that same key.
            PGS.SecurityKey = GameObject.Find("PGS").GetComponent<PGS>().EncryptionKey;
            PGS.CurrentProfile = new Profile { UserID = "1", FirstName = "Ann", LastName = "Lee", EMailID = "ann@example.com", RegType = "EMail", IsVerified = "Yes", Status = "login" };
            Assert.True(PGS.SaveLoginInformation());
            string saved = null;
            Assert.True(IxlaVel.Gaming.Engine.GameEngine.LoadPlayerData("GarviZoDetail", ref saved));
            // The stored string must not carry the e-mail as plain text.
            Assert.DoesNotContain("ann@example.com", saved);
            // After Restart the statics set above are cleared, so the profile checked below must
            // come back from storage.
            Restart();

            List<string> scenes = Start();

            Assert.Equal(Example.Scenes.First, scenes[0]);
            Assert.Equal("ann@example.com", PGS.CurrentProfile.EMailID);
            Assert.Equal("Ann", PGS.CurrentProfile.FirstName);
            Assert.True(PGS.IsLoadGame);
            Assert.Equal("mainmenu", PGS.SceneToLoad);
            Assert.False(string.IsNullOrEmpty(PGS.MACAddress));
            // Trimmed before comparing, so surrounding whitespace in the stored address does not
            // fail the check.
            Assert.Equal("127.0.0.1", PGS.IPAddress.Trim());
            Assert.Equal("Profile", PGS.MLProfileMessageBoxTitle);
            Assert.Equal(1, Count("Download"));
            Assert.Equal(1, Count("GameLaunch"));
            Assert.Equal(1, Count("Day"));
            // Read under a lock on the list itself, since the device look-ups can add requests
            // while frames run.
            lock (Service.Requests)
            {
                Assert.Contains(Service.Requests, url => url.Contains("Action=ip2details"));
            }
            // The kept objects go on with the player.
            Assert.NotNull(GameObject.Find("PGS"));
            Assert.NotNull(GameObject.Find("IxlaVelShare"));
            // The static PGS.SYNONORShare must be the kept object's SocialShare, the one
            // ShareTests open.
            Assert.Same(GameObject.Find("IxlaVelShare").GetComponent<SocialShare>(), PGS.SYNONORShare);
        }

        [Fact]
        public void WithoutASavedLoginAFreshProfileStartsAndTheDownloadIsCountedOnce()
        {
            Start();

            // No saved login gives a "logout" profile and no game to load; the download is counted
            // and IsDownloaded saved, so the second launch keeps it true, sends no Download event,
            // and still counts one GameLaunch.
            Assert.Equal("logout", PGS.CurrentProfile.Status);
            Assert.False(PGS.IsLoadGame);
            Assert.Equal(1, Count("Download"));
            Assert.True(PGS.CurrentProfile.IsDownloaded);

            Restart();
            Start();

            Assert.True(PGS.CurrentProfile.IsDownloaded);
            Assert.Equal(0, Count("Download"));
            Assert.Equal(1, Count("GameLaunch"));
        }

        [Fact]
        public void ATallScreenOpensThePortraitProfileScene()
        {
            // Height above width selects "ProfileUI"; the landscape scene must never be passed
            // through.
            Host.ScreenWidth = 720;
            Host.ScreenHeight = 1280;
            // A phone whose numbers take a decimal comma lifts the fields over the keyboard all the same.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                List<string> scenes = Start("ProfileUI");

                Assert.DoesNotContain("ProfileUILandscape", scenes);
                Assert.Equal(-4.4f, PGS.CamYKeyboard);
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave later tests running
                // under de-DE.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PlayTimeCountsOnlyThePlayedStretchesAtEachPause()
        {
            Start();
            GameObject pgs = GameObject.Find("PGS");
            // Worked case: if the first pause comes at played = 5 s, the 30 paused frames are
            // skipped and the 60 played frames add 2 s (the default step being 1/30 s, as the
            // expected range implies), so the saved Time must be about 7 s.
            pgs.SendMessage("OnApplicationPause", true);
            float played = Time.realtimeSinceStartup;
            Host.Step(30);
            pgs.SendMessage("OnApplicationPause", false);
            Host.Step(60);
            pgs.SendMessage("OnApplicationPause", true);

            Assert.InRange(PlayerPrefs.GetFloat("Time"), played + 1.99f, played + 2.01f);
        }

        [Fact]
        public async Task LookUpsThatGetNoAnswerDoNotHoldTheFrames()
        {
            // A network that takes the requests and never answers them.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            // The listener accepts connections into its backlog but never reads or replies, so
            // every look-up sent through the proxy hangs.
            silent.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
            Application.LoadLevel(Example.Scenes.First);
            Task frames = Task.Run(() => Host.Step(30));
            // Stepping 30 frames runs on another thread and must finish within 5 s; if pending
            // look-ups blocked the frame loop, the delay would win and stepped would be false.
            bool stepped = await Task.WhenAny(frames, Task.Delay(5000)) == frames;
            silent.Stop();
            // Awaited after Stop so the stepping thread is done before any assertion touches the
            // game.
            await frames;

            Assert.True(stepped);
            // Still in the first scene after 30 frames, since the look-ups have not ended yet.
            Assert.Equal(Example.Scenes.First, Application.loadedLevelName);
            // The look-ups fail once the network drops them, and the game goes on.
            Assert.True(RunUntil(() => Application.loadedLevelName == "ProfileUILandscape"));
            // The failed IP look-up leaves the address empty.
            Assert.Equal(string.Empty, PGS.IPAddress);
        }

        [Fact]
        public void APromoVideoIsPlayedOnOneDrawInFourThenTheProfileSceneOpens()
        {
            int starts = 0, shown = 0;
            // Runs until both outcomes are seen, at most 60 times: shown == starts means every run
            // so far played the video. Video on runs 1 and 2, none on 3 ends with starts = 3 and
            // shown = 2, within the range below. At one in four, 60 runs all without video has
            // chance 0.75^60, about 3e-8.
            for (; starts < 60 && (shown == 0 || shown == starts); starts++)
            {
                Restart();
                // Cleared each run so a movie from an earlier run is not taken for this one.
                Handheld.LastMovie = null;
                List<string> scenes = Start();
                if (scenes.Contains("VideoPlay"))
                {
                    Assert.Equal("Promo.mp4", Handheld.LastMovie);
                    // The profile scene must be the very next scene recorded after VideoPlay.
                    Assert.Equal("ProfileUILandscape", scenes[scenes.IndexOf("VideoPlay") + 1]);
                    shown++;
                }
                else
                {
                    Assert.Null(Handheld.LastMovie);
                }
            }
            Assert.InRange(shown, 1, starts - 1);
        }
    }
}
