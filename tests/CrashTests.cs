/*
 * Plays whole runs of a level through the host. Each test starts from the first scene, sets up a
 * profile and progress, then drives the player's truck into tagged triggers or prefabs. It checks
 * health, cameras, sounds, leaderboards, pop-ups and menus. StartLevel brings a level up to a
 * quiet road, and QuietRoad waits out the cut-scene and clears spawning and traffic. Hit places
 * something 12 units ahead of the truck and steps until the truck reaches it. EndRunAt moves the
 * truck to a distance and ends the run on a mine, and Dispose fails any test that left host errors
 * behind.
 */
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Leaderboard;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CrashTests : GameTest
    {
        /// <summary>
        /// Runs after each test: an error logged by the host fails the test, even when every
        /// assertion passed.
        /// </summary>
        public override void Dispose() { Assert.Empty(Host.Errors); base.Dispose(); }

        static Vector3 TruckAt { get { return GS.MainTruck.transform.position; } }
        static GameObject Find(string path) { return GameObject.Find(path); }
        static string Text(string path) { return Find(path).GetComponent<TextMesh>().text; }

        // Through the first scene to a level after its cut-scene, all help seen, on a quiet road.
        static void StartLevel(string level = "mountain", bool login = false)
        {
            Application.LoadLevel(Example.Scenes.First);
            Assert.True(RunUntil(() => Application.loadedLevelName == PGS.SceneName)); // the start-up's look-ups done
            NotificationCentre.PostNotification(null, "ReadXMLFromWeb");
            // The profile and boards as entering the game leaves them.
            PGS.CurrentProfile = login ? new Profile { UserID = "1", FirstName = "Ann", LastName = "Lee", EMailID = "ann@example.com", RegType = "EMail", Status = "login" }
                : new Profile { EMailID = "Guest", FirstName = "Guest", RegType = "Guest", Status = "logout" };
            PlayerPreferance p = PGS.PlayerProgress;
            // Adds the board info the loader read to the local boards, which the end-of-run
            // reports and checks read.
            p.LocalLeaderboards.Add(LoadXML.LeaderBoardsInfo);
            p.IsObstacleHelp = p.IsShowHelp = p.IsJumpHelp = p.IsControlHelp = p.IsFinalHelpText = false;
            Application.LoadLevel(level);
            Host.Step();
            QuietRoad();
        }

        // Once the level's cut-scene is over: the world spawns nothing more and its traffic is gone.
        static void QuietRoad()
        {
            Assert.True(RunUntil(() => !PlayerTruck.IsStartAnimPlaying, 5f));
            // Stops the spawner's repeating calls, then destroys the existing traffic. The final
            // step lets the destroys take effect, because Unity removes objects at the end of the
            // frame.
            Find("00_ScriptObject_SS").GetComponent<ResourcesLoad>().CancelInvoke();
            foreach (string tag in new[] { "tagGameOverCar", "tagGameOverTruck" })
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag)) Object.Destroy(go);
            }
            Host.Step();
        }

        // An object with the tag and a trigger collider (or a world prefab) 12 units ahead in the truck's lane: the truck drives into it.
        static GameObject Hit(string tag, string prefab = null, int frames = 15)
        {
            // With no prefab, a bare object gets the tag and a trigger collider. A prefab instance
            // keeps its own tag and collider, and obstacle prefabs are renamed.
            GameObject go = prefab == null ? new GameObject("Thing") : (GameObject)Object.Instantiate(Resources.Load(prefab));
            if (prefab != null && prefab.Contains("Obstacles"))
            {
                go.name = "_Obstacles"; // as the world names what it lays
            }
            else if (prefab == null)
            {
                go.tag = tag;
                go.AddComponent<BoxCollider>().isTrigger = true;
            }
            // Ahead means lower z: the pause test checks that a moving truck's z falls.
            go.transform.position = new Vector3(TruckAt.x, 0.5f, TruckAt.z - 12f);
            // Fifteen frames let the truck reach the object. Callers pass 5 or 10 frames to check
            // state right after the impact.
            Host.Step(frames);
            return go;
        }

        // The truck driven to the distance, then into a mine: the run ends; true when the score screen is up.
        static bool EndRunAt(float miles)
        {
            GS.MainTruck.transform.position = new Vector3(TruckAt.x, 0f, -(float)(miles / 0.000539956788998d));
            Host.Step(3);
            Hit("tagGameOverMine");
            // Waits up to 12 seconds, because the busted screen and then the score screen follow
            // the crash by a few seconds.
            return RunUntil(() => Find("Gameplay_ScoreUI/_submitScore") != null, 12f);
        }

        [Fact]
        public void PlayInTheMainMenuGoesThroughTheLoadingSceneAndTheLoggedInPlayersRunReportsToTheBoard()
        {
            // A player who saved their log-in (and has seen the help) starts the game and reaches the main menu.
            string id = Service.AddAccount("ann@example.com", "secret1", "Ann", "Lee").UserID;
            Application.LoadLevel(Example.Scenes.First);
            // Saving the log-in needs the key held by the PGS component.
            PGS.SecurityKey = Find("PGS").GetComponent<PGS>().EncryptionKey;
            PGS.CurrentProfile = new Profile { UserID = id, EMailID = "ann@example.com", FirstName = "Ann", LastName = "Lee", RegType = "EMail", Status = "login", IsVerified = "Yes" };
            Assert.True(PGS.SaveLoginInformation());
            // Statics and the host are reset after saving. The second load then starts fresh,
            // reads the saved log-in and goes on to mainmenu.
            ResetStatics(typeof(PGS).Assembly);
            Host.Reset();
            Application.LoadLevel(Example.Scenes.First);
            Assert.True(RunUntil(() => Application.loadedLevelName == "mainmenu"), "scene " + Application.loadedLevelName);
            PGS pgs = Find("PGS").GetComponent<PGS>();
            PlayerPreferance p = PGS.PlayerProgress;
            p.IsObstacleHelp = p.IsShowHelp = p.IsJumpHelp = p.IsControlHelp = p.IsFinalHelpText = false;

            Assert.True(Example.Commands.Run("play mountain"));
            // Play passes through DummyScene first, and the level follows within 3 seconds. A
            // Level event records its name.
            Assert.Equal("DummyScene", Application.loadedLevelName);
            Assert.True(RunUntil(() => Application.loadedLevelName == "mountain", 3f));
            Assert.Contains(FuseAPI.Events, e => e.Name == "Level" && (string)e.Data["Played"] == "mountain");
            // The same PGS component survives both scene loads, and the profile is kept.
            Assert.Same(pgs, Find("PGS").GetComponent<PGS>());
            Assert.Equal("ann@example.com", PGS.CurrentProfile.EMailID);
            QuietRoad();
            Assert.True(EndRunAt(3f));
            // After the run, the logged-in player's name tops the high-score board.
            Assert.Equal("Ann Lee", PGS.PlayerProgress.LocalLeaderboards.Get("cmt2highscores").Scores[0].Name);
        }

        [Fact]
        public void HitsTakeHealthCutToTheExplosionCameraBlinkAndStopThePowers()
        {
            StartLevel();
            PlayerTruck.NitroStatusInfo = NitroStatus.Running;
            PlayerTruck.MagnetStatusInfo = MagnetStatus.Active;
            PlayerTruck.CoinXStatusInfo = CoinMultiplierStatus.X2;
            // A car hit, checked after 5 frames, takes health from 3 to 2 and plays the crash
            // sound. It swaps the main camera for the car explosion camera and ends all three
            // powers. The life bar turns yellow with an x offset of 2.
            Hit("tagGameOverCar", "Prefabs/TrafficVehicle/Vehicle_Car1", 5);
            Assert.Equal(2, PlayerTruck.Health);
            Assert.True(Find("sounds/Car_Crash_Burn").audio.isPlaying && Find("ExplosionCameraCar/Camera0") != null && Find("Main Camera") == null);
            Assert.Equal(NitroStatus.Finished, PlayerTruck.NitroStatusInfo);
            Assert.Equal(MagnetStatus.Deactive, PlayerTruck.MagnetStatusInfo);
            Assert.Equal(CoinMultiplierStatus.Deactive, PlayerTruck.CoinXStatusInfo);
            Assert.Equal(Color.yellow, Find("GamePlay_UI/LifeBar").renderer.material.color);
            Assert.Equal(new Vector2(2f, 0f), Find("GamePlay_UI/LifeBar").renderer.material.mainTextureOffset);

            // 1.5 s later the main camera is back and the truck blinks for 2 s: a hit then does no harm.
            Host.Run(1.2f);
            Assert.Null(Find("Main Camera"));
            Host.Run(0.4f);
            Assert.True(Find("Main Camera") != null && Find("ExplosionCameraCar/Camera0") == null);
            // Inside the blink, a truck hit costs nothing and some renderer is off.
            Hit("tagGameOverTruck", "Prefabs/TrafficVehicle/Vehicle_Truck", 10);
            Assert.Equal(2, PlayerTruck.Health);
            Assert.Contains(GS.MainTruck.GetComponentsInChildren<Renderer>(), r => !r.enabled);
            Host.Run(2f);
            // Once the blink is over, every renderer except FXMagnet is on again. The next truck
            // hit takes health to 1 and uses the truck explosion camera, and a frame later the bar
            // turns red.
            Assert.DoesNotContain(GS.MainTruck.GetComponentsInChildren<Renderer>(), r => !r.enabled && r.name != "FXMagnet");
            Hit("tagGameOverTruck", "Prefabs/TrafficVehicle/Vehicle_Truck");
            Assert.Equal(1, PlayerTruck.Health);
            Assert.NotNull(Find("ExplosionCameraTruck/Camera1"));
            Host.Step();
            Assert.Equal(Color.red, Find("GamePlay_UI/LifeBar").renderer.material.color);
        }

        [Fact]
        public void BumpsPlayTheirAnimationAndGiveAPower()
        {
            StartLevel();
            PGS.PlayerProgress.IsHelpPowerGiven = false;
            // Each entry pairs a bump tag with the animation it plays.
            foreach (string line in "tagAnimBarrel 0_Barrel_Anim|tagAnimBox 1_CartoonBox_Anim|tagAnimTyreBunch 0_TyreBunch_Anim|tagAnimRoadBlock 1_RoadBlock_Anim".Split('|'))
            {
                string[] bump = line.Split(' ');
                GameObject thing = Hit(bump[0]);
                // The bump object has been destroyed, so Unity's object-to-bool test reads false.
                // Health stays at 3.
                Assert.False(thing);
                Assert.True(Find("ObstaclesAnimation/" + bump[1]).animation.isPlaying);
                Assert.Equal(3, PlayerTruck.Health);
            }
            // The bumps set the help-power flag, and within 1.1 seconds either the coin multiplier
            // or the magnet is on.
            Assert.True(PGS.PlayerProgress.IsHelpPowerGiven);
            Host.Run(1.1f);
            Assert.True(PlayerTruck.CoinXStatusInfo == CoinMultiplierStatus.X2 || PlayerTruck.MagnetStatusInfo == MagnetStatus.Active);
        }

        [Fact]
        public void GameOverEndsInTheBustedThenTheScoreScreenWithMilesCoinsReportAndAd()
        {
            StartLevel(login: true);
            // With 95 miles already run, the 12.5-mile run passes 100. That completes the
            // 100-miles mission, which its pop-up shows.
            PGS.PlayerProgress.A_MilesRan = 95f;
            PGS.PlayerProgress.A_30Clear = true;
            PGS.PlayerProgress.CollectedCoins = 40;
            // The pickup makes the run's coins 1 and lifts the collected total from 40 to 41, as
            // the boards show.
            Hit("tagCurrencyOneDollor");
            // Makes an interstitial available so the score screen can show it.
            ChartboostAndroid.TestSetAvailable("default");
            GS.MainTruck.transform.position = new Vector3(TruckAt.x, 0f, -(float)(12.5f / 0.000539956788998d));
            Host.Step(3);
            Hit("tagGameOverMine");
            Assert.Equal(0, PlayerTruck.Health);
            Assert.True(PlayerTruck.IsEndAnimPlaying && PlayerTruck.IsGameOver && Find("EndAnimation/Police_End_Anim").animation.isPlaying);
            Assert.True(Find("sounds/Mine_Blast_Burn").audio.isPlaying);
            Assert.False(Find("GamePlay_UI/LifeBar").renderer.enabled);
            Assert.True(PGS.PlayerProgress.A_MilesRan > 107f && PGS.PlayerProgress.A_100Miles);
            Assert.Equal("Run for 100 miles.", Text("MissionPopUp(Clone)/Text"));
            Leaderboards boards = PGS.PlayerProgress.LocalLeaderboards;
            Score best = boards.Get("cmt2highscores").Scores[0];
            Assert.True(best.Name == "Ann Lee" && best.Value > 12f);
            Assert.Equal(1f, boards.Get("cmt2CoinsInOneRun").Scores[0].Value);
            Assert.Equal(41f, boards.Get("cmt2CollectedCoins").Scores[0].Value);

            Assert.True(RunUntil(() => Find("Gameplay_BustedScreen/Busted") != null, 6f));
            Assert.True(Find("Gameplay_BustedScreen/Busted").animation.isPlaying && Find("sounds/Busted_Speech").audio.isPlaying);
            Assert.True(Find("GamePlay_UI") == null && !GameEngine.IsPaused);
            // 4 s after the end (the mine's 1.5 s to the busted screen included).
            float busted = Time.time;
            Assert.True(RunUntil(() => Find("Gameplay_ScoreUI/_submitScore") != null, 6f));
            // The score screen appears 2.3 to 2.7 seconds after the busted screen.
            Assert.InRange(Time.time - busted, 2.3f, 2.7f);
            // 12.5 miles falls in end-message band 2; the distance-band test uses 3, 7, 15 and 25
            // for bands 0 to 3.
            Assert.Equal(GS.GameEndMessage[2], Text("_submitScore/01_PlayerName"));
            Assert.StartsWith("12.", Text("_submitScore/03_Score"));
            Assert.Equal(PGS.PlayerProgress.Coins + " coins", Text("_submitScore/05_Coins"));
            Assert.Equal(new[] { "showInterstitial default" }, ChartboostAndroid.Shown);
            Assert.Equal("HighScore", GameEngine.CurrentLayer);
            float ran = PGS.PlayerProgress.A_MilesRan;
            // Reloading preferences gives the same miles and a single high score, so the run's end
            // saved progress.
            Assert.True(PGS.LoadPlayerPreferences());
            Assert.Equal(ran, PGS.PlayerProgress.A_MilesRan);
            Assert.Single(PGS.PlayerProgress.LocalLeaderboards.Get("cmt2highscores").Scores);
        }

        [Fact]
        public void ScoreScreenButtonsShowHighScoresSwitchSoundAndCloseTheMessage()
        {
            StartLevel();
            Assert.True(EndRunAt(3f));
            float coins = PGS.PlayerProgress.Coins;
            // A guest tapping HighScore gets the check-internet pop-up, and the layer stays Base
            // until OK closes it.
            Tap("B_HighScore");
            Assert.StartsWith("Oops...!\n\nGuest user", Text("_popupCheckInternet/_checkInternetPopupMsg"));
            Assert.Equal("Base", GameEngine.CurrentLayer);
            Tap("B_Sound");
            Assert.True(PlayerTruck.IsSound);
            Tap("_popupCheckInternet/01_OK");
            Assert.Null(Find("_popupCheckInternet"));
            Assert.Equal("HighScore", GameEngine.CurrentLayer);

            // Sound off mutes the truck loop, clears IsSFX and gives the button its selected
            // colour. Turning it on again restores both, and none of these taps changes coins or
            // starts a power.
            Tap("B_Sound");
            Assert.False(PlayerTruck.IsSound);
            Assert.True(Find("sounds/Truck_Loop").audio.mute);
            Assert.False(PGS.PlayerProgress.IsSFX);
            Assert.Equal(Find("B_Sound").GetComponent<Button>().SelectedEffect.Color, Find("B_Sound").renderer.material.color);
            Tap("B_Sound");
            Assert.True(PlayerTruck.IsSound && PGS.PlayerProgress.IsSFX);
            Assert.True(PGS.PlayerProgress.Coins == coins && PlayerTruck.ShieldStatusInfo != ShieldStatus.Running && PlayerTruck.NitroStatusInfo != NitroStatus.Running);

            // The cash-play panel is switched on by hand. After Submit it is still there, and 2.1
            // seconds later it is gone and Submit is back.
            Find("_submitScore").transform.Find("10_Submit2CashPlay").gameObject.SetActiveRecursively(true);
            Tap("B_Submit");
            Assert.NotNull(Find("10_Submit2CashPlay"));
            Host.Run(2.1f);
            Assert.NotNull(Find("09_ButtoonGroup/B_Submit"));
            Assert.Null(Find("10_Submit2CashPlay"));

            // A logged-in player sees the board.
            PGS.CurrentProfile.Status = "login";
            // The reported score fills the top-score panel in place of the submit panel. The Game
            // Center button shows as disabled.
            PGS.PlayerProgress.LocalLeaderboards.Report("cmt2highscores", "Bo Ray", 9f);
            Tap("B_HighScore");
            Assert.Equal("Bo Ray", Text("_topScore/02_PlayerName"));
            Assert.Equal("9", Text("_topScore/03_Score"));
            Assert.Null(Find("_submitScore"));
            Button gameCenter = Find("_topScore/04_GameCenter").GetComponent<Button>();
            Assert.True(gameCenter.IsDisabled);
            Assert.Equal(gameCenter.DisabledEffect.Color, gameCenter.renderer.material.color);
            // Restart also passes through DummyScene.
            Tap("B_Restart");
            Assert.Equal("DummyScene", Application.loadedLevelName);
        }

        [Fact]
        public void PauseMenuPausesResumesRestartsAndGoesToTheMainMenuThroughTheLoadingScene()
        {
            StartLevel();
            PGS.PlayerProgress.Coins = 777;
            Tap("07_PauseButton");
            Assert.True(GameEngine.IsPaused && PlayerTruck.IsGamePaused && GameEngine.CurrentLayer == "PauseMenu");
            // Coins are cleared in memory after pausing, and reloading brings back 777, so pausing
            // saved progress.
            PGS.PlayerProgress.Coins = 0;
            Assert.True(PGS.LoadPlayerPreferences());
            Assert.Equal(777, PGS.PlayerProgress.Coins);
            Assert.Contains("hideBanner True", AdMobAndroid.Calls);
            float z = TruckAt.z;
            // In a second of paused time the truck does not move.
            Host.Run(1f);
            Assert.Equal(z, TruckAt.z);

            // The pause menu's sound button is a Button: it answers a tap, but not while buttons are disabled.
            NotificationCentre.PostNotification(null, "DisableButtons");
            Tap("08_PauseMenu/11_Sound");
            Assert.True(PlayerTruck.IsSound);
            NotificationCentre.PostNotification(null, "EnableButtons");
            Tap("08_PauseMenu/11_Sound");
            Assert.False(PlayerTruck.IsSound);
            // The third tap turns sound back on for the rest of the run.
            Tap("08_PauseMenu/11_Sound");

            Tap("01_Resume");
            Assert.True(!GameEngine.IsPaused && !PlayerTruck.IsGamePaused && Find("08_PauseMenu") == null && GameEngine.CurrentLayer == "Base");
            Host.Step(5);
            Assert.True(TruckAt.z < z);

            Tap("07_PauseButton");
            Tap("02_Restart");
            Assert.Equal("DummyScene", Application.loadedLevelName);
            // Restart keeps DummyScene for at least 1.8 seconds, then reaches the level within 1
            // more second.
            Host.Run(1.8f);
            Assert.Equal("DummyScene", Application.loadedLevelName);
            Assert.True(RunUntil(() => Application.loadedLevelName == "mountain", 1f));
            Assert.Contains(FuseAPI.Events, e => e.Name == "Level" && (string)e.Data["Played"] == "mountain");
            Assert.True(MainMenuUI.IsDummyScene);
            Assert.True(RunUntil(() => !PlayerTruck.IsStartAnimPlaying, 5f));

            // Ad calls are counted before MainMenu; going to the menu adds at least one.
            int ads = ChartboostAndroid.Calls.Count;
            Tap("07_PauseButton");
            Tap("03_MainMenu");
            Assert.Equal("DummyScene", Application.loadedLevelName);
            Assert.True(ChartboostAndroid.Calls.Count > ads);
            Assert.True(RunUntil(() => Application.loadedLevelName == "mainmenu", 4f));
        }

        [Fact]
        public void DamageByTagAndTheShieldMakesHitsHarmless()
        {
            // The tag, the level, the health left: a train or a mine takes all; a road block only hurts at night.
            foreach (string line in "tagGameOverPolice mountain 2|tagSpikeStrip jungle 2|tagGameOverTrain city 0|tagGameOverMine dry 0|tagAnimRoadBlock night 2".Split('|'))
            {
                string[] hit = line.Split(' ');
                StartLevel(hit[1]);
                // The police case hits the cop-truck road-block prefab, which plays its hit
                // animation. Every other case hits a bare tagged trigger.
                GameObject thing = hit[0] == "tagGameOverPolice" ? Hit(null, "Prefabs/Obstacles/3_CopTruckRoadBlock1") : Hit(hit[0]);
                Assert.Equal(int.Parse(hit[2]), PlayerTruck.Health);
                if (hit[0] == "tagGameOverPolice")
                {
                    Assert.True(thing.animation.IsPlaying("hit"));
                }
                else if (hit[0] == "tagSpikeStrip")
                {
                    Assert.True(Find("sounds/Skid").audio.isPlaying && Find("Player_Truck/RigCar_wheel_back/skidmarks") != null);
                }
            }

            StartLevel();
            PGS.PlayerProgress.Coins = 500;
            // With 500 coins, the shield button starts the shield. A mine and then a car leave
            // health at 3.
            Tap("GamePlay_UI/02_Shield");
            Assert.Equal(ShieldStatus.Running, PlayerTruck.ShieldStatusInfo);
            Hit("tagGameOverMine");
            Hit("tagGameOverCar", "Prefabs/TrafficVehicle/Vehicle_Car1");
            Assert.Equal(3, PlayerTruck.Health);
        }

        [Fact]
        public void EndMessageFollowsTheDistanceBandAndOnlyLoggedInPlayersReport()
        {
            float[] miles = { 3f, 7f, 15f, 25f };
            for (int i = 0; i < miles.Length; i++)
            {
                // Only the fourth run logs in. Guest runs add no high score, and the logged-in run
                // adds one. Run i shows end message i: 3 miles gives band 0, and 25 gives band 3.
                StartLevel(login: i == 3);
                Assert.True(EndRunAt(miles[i]));
                Assert.Equal(GS.GameEndMessage[i], Text("_submitScore/01_PlayerName"));
                Assert.Equal(i == 3 ? 1 : 0, PGS.PlayerProgress.LocalLeaderboards.Get("cmt2highscores").Scores.Count);
            }
        }

        [Fact]
        public void EveryFourthFiveToTenMileRunAsksForAReviewWhoseOkGivesTwoHundredCoinsOnce()
        {
            for (int run = 1; run <= 6; run++)
            {
                StartLevel();
                float coins = PGS.PlayerProgress.Coins;
                // Run 2 goes 12 miles, outside the 5 to 10 band, and the others go 7. The review
                // alert opens only on run 5, the fourth run inside the band. OK gives 200 coins
                // and marks the player as rated, and run 6 gets no alert.
                Assert.True(EndRunAt(run == 2 ? 12f : 7f));
                Assert.Equal(run == 5 ? 1 : 0, EtceteraAndroid.OpenAlerts.Count);
                if (run == 5)
                {
                    Assert.True(EtceteraAndroid.HostPressAlertButton("OK"));
                    Assert.Equal(coins + 200, PGS.PlayerProgress.Coins);
                    Assert.True(PGS.PlayerProgress.IsAleradyRated);
                }
            }
            Assert.Equal(0, GS.GamePlayed);
        }
    }
}
