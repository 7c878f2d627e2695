using System.Collections.Generic;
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
            return FuseAPI.Events.FindAll(e => e.Name == fuseEvent).Count;
        }

        [Fact]
        public void TheSavedLoginIsLoadedAndTheProfileSceneOpens()
        {
            Service.AddAccount("ann@example.com", "secret1", "Ann", "Lee");
            // The login as the game saves it, under the key the scene's PGS carries.
            Application.LoadLevel(Example.Scenes.First);
            PGS.SecurityKey = GameObject.Find("PGS").GetComponent<PGS>().EncryptionKey;
            PGS.CurrentProfile = new Profile { UserID = "1", FirstName = "Ann", LastName = "Lee", EMailID = "ann@example.com", RegType = "EMail", IsVerified = "Yes", Status = "login" };
            Assert.True(PGS.SaveLoginInformation());
            string saved = null;
            Assert.True(IxlaVel.Gaming.Engine.GameEngine.LoadPlayerData("GarviZoDetail", ref saved));
            Assert.DoesNotContain("ann@example.com", saved);
            Restart();

            List<string> scenes = Start();

            Assert.Equal(Example.Scenes.First, scenes[0]);
            Assert.Equal("ann@example.com", PGS.CurrentProfile.EMailID);
            Assert.Equal("Ann", PGS.CurrentProfile.FirstName);
            Assert.True(PGS.IsLoadGame);
            Assert.Equal("mainmenu", PGS.SceneToLoad);
            Assert.False(string.IsNullOrEmpty(PGS.MACAddress));
            Assert.Equal("127.0.0.1", PGS.IPAddress.Trim());
            Assert.Equal("Profile", PGS.MLProfileMessageBoxTitle);
            Assert.Equal(1, Count("Download"));
            Assert.Equal(1, Count("GameLaunch"));
            Assert.Equal(1, Count("Day"));
            lock (Service.Requests)
            {
                Assert.Contains(Service.Requests, url => url.Contains("Action=ip2details"));
            }
            // The kept objects go on with the player.
            Assert.NotNull(GameObject.Find("PGS"));
            Assert.NotNull(GameObject.Find("IxlaVelShare"));
            Assert.Same(GameObject.Find("IxlaVelShare").GetComponent<SocialShare>(), PGS.SYNONORShare);
        }

        [Fact]
        public void WithoutASavedLoginAFreshProfileStartsAndTheDownloadIsCountedOnce()
        {
            Start();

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
            Host.ScreenWidth = 720;
            Host.ScreenHeight = 1280;

            List<string> scenes = Start("ProfileUI");

            Assert.DoesNotContain("ProfileUILandscape", scenes);
        }

        [Fact]
        public void APromoVideoIsPlayedOnOneDrawInFourThenTheProfileSceneOpens()
        {
            int starts = 0, shown = 0;
            for (; starts < 60 && (shown == 0 || shown == starts); starts++)
            {
                Restart();
                Handheld.LastMovie = null;
                List<string> scenes = Start();
                if (scenes.Contains("VideoPlay"))
                {
                    Assert.Equal("Promo.mp4", Handheld.LastMovie);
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
