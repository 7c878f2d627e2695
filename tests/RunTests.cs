/*
 * Plays levels frame by frame through Host and checks the truck, HUD, powers, help and camera.
 * StartLevel loads the first scene and waits for PGS.SceneName. It then posts ReadXMLFromWeb, sets
 * a guest profile, the control style and the help flags, and loads the level, returning once the
 * truck's start animation is over. QuietRoad then removes traffic for players who are not new.
 * Tests move the truck by swipes, tilt or by setting its z directly. They start private
 * PlayerTruck powers by reflection. Dispose fails any test that left errors in Host.Errors.
 */
using System.Collections;
using System.Reflection;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RunTests : GameTest
    {
        /// <summary>
        /// The assert runs before base.Dispose, so an error logged during the run fails the test
        /// even when every assertion passed.
        /// </summary>
        public override void Dispose() { Assert.Empty(Host.Errors); base.Dispose(); }

        /// <summary>
        /// Both read GS.MainTruck on each use, so after a level load they refer to the new truck.
        /// </summary>
        static PlayerTruck Truck { get { return GS.MainTruck.GetComponent<PlayerTruck>(); } }
        static Vector3 TruckAt { get { return GS.MainTruck.transform.position; } }

        // Through the first scene (its kept managers, the profile screen's ad settings), then the level once the cut-scene
        // is over. A player who has seen the help panels, and the tutorials unless new.
        static void StartLevel(string level = "mountain", bool newPlayer = false, ControlStyle controls = ControlStyle.Swipe)
        {
            Application.LoadLevel(Example.Scenes.First);
            // Waits for the scene named by PGS.SceneName before changing the profile.
            Assert.True(RunUntil(() => Application.loadedLevelName == PGS.SceneName)); // the start-up's look-ups done
            NotificationCentre.PostNotification(null, "ReadXMLFromWeb");
            PGS.CurrentProfile.EMailID = "Guest";
            PlayerPreferance p = PGS.PlayerProgress;
            p.Controls = controls;
            // Obstacle help and the help panels are turned off for every run; jump, control and
            // final help stay as saved for a new player, which is what NewPlayerGetsJumpHelp
            // relies on.
            p.IsObstacleHelp = p.IsShowHelp = false;
            if (!newPlayer)
            {
                p.IsJumpHelp = p.IsControlHelp = p.IsFinalHelpText = false;
            }
            Application.LoadLevel(level);
            Host.Step();
            // Allows up to five seconds for the cut-scene.
            Assert.True(RunUntil(() => !PlayerTruck.IsStartAnimPlaying, 5f));
            if (!newPlayer)
            {
                // A new player's road is left running; that test calls QuietRoad itself once the
                // jump help is up.
                QuietRoad();
            }
        }

        // The world's spawning (traffic, obstacles, cash) stopped and the cars so far removed, so the run meets nothing.
        static void QuietRoad()
        {
            // CancelInvoke with no argument stops every pending Invoke on ResourcesLoad, which
            // ends the repeated spawning.
            GameObject.Find("00_ScriptObject_SS").GetComponent<ResourcesLoad>().CancelInvoke();
            foreach (string tag in new[] { "tagGameOverCar", "tagGameOverTruck" })
            {
                // Object.Destroy takes effect at the end of the frame, hence the Step after.
                foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag)) Object.Destroy(go);
            }
            Host.Step();
        }

        // A finger drag over the screen (fractions of its size, y up), as _IxlaVelInput reads it.
        static void Swipe(float dx, float dy)
        {
            Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            // The drag starts at the screen centre; for example, dx -0.3 on a 1000-pixel-wide
            // screen ends 300 pixels left of it.
            Host.Swipe(centre, centre + new Vector2(dx * Screen.width, dy * Screen.height));
            // Six frames give the input code time to read the drag and start the move.
            Host.Step(6);
        }

        static void MoveTruckTo(float z)
        {
            // x is kept and y is forced to 0; the road between the old and new z is skipped, not
            // driven.
            GS.MainTruck.transform.position = new Vector3(TruckAt.x, 0f, z);
        }

        /// <summary>
        /// z falls as the truck advances, hence the minus sign; Miles(3) is about -5556.
        /// </summary>
        static float Miles(float miles) { return -(float)(miles / 0.000539956788998d); }

        static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }

        /// <summary>
        /// blnZoom is true while the named message is zoomed in.
        /// </summary>
        static bool MessageShown(string name) { return GameObject.Find("Gameplay_Message/" + name).GetComponent<Zoom_Fade>().blnZoom; }

        static GameObject Drop(string tag, float aheadZ)
        {
            GameObject go = new GameObject("Pickup");
            go.tag = tag;
            go.AddComponent<BoxCollider>().isTrigger = true;
            // "Ahead" means lower z. The trigger sits at 0.5 height in the truck's lane, so the
            // truck drives into it.
            go.transform.position = new Vector3(TruckAt.x, 0.5f, TruckAt.z - aheadZ);
            return go;
        }

        static void StartPower(string method, params object[] args)
        {
            // Looks up a private instance method and runs the IEnumerator it returns as a
            // coroutine on the truck. A wrong name gives a null method and the call throws.
            Truck.StartCoroutine((IEnumerator)typeof(PlayerTruck).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Truck, args));
        }

        class Listener : MonoBehaviour
        {
            public int Count;
            /// <summary>
            /// Counts DifficultyChange notifications once registered with NotificationCentre.
            /// </summary>
            void DifficultyChange() { Count++; }
        }

        [Fact]
        public void LevelStartPlacesTruckRunsCutSceneFadesInAsksBannerAndShowsFirstRunHelp()
        {
            Application.LoadLevel(Example.Scenes.First);
            Assert.True(RunUntil(() => Application.loadedLevelName == PGS.SceneName)); // the start-up's look-ups done
            NotificationCentre.PostNotification(null, "ReadXMLFromWeb");
            PGS.PlayerProgress.IsSFX = PGS.PlayerProgress.IsMusic = false;
            Application.LoadLevel("mountain");
            Host.Step();
            Assert.Equal("Player_Truck", GS.MainTruck.name);
            // The truck starts in the lane at x 2.3, at least 20 units behind the origin.
            Assert.True(TruckAt.x == 2.3f && TruckAt.z <= -20f);
            Assert.False(PlayerTruck.IsSound);
            // With sound effects off in the profile, the truck's sound flag is off and its loop is
            // muted.
            Assert.True(GameObject.Find("sounds/Truck_Loop").audio.mute);
            Assert.True(PlayerTruck.IsStartAnimPlaying);
            // The game UI camera doesn't exist while the cut-scene plays.
            Assert.Null(GameObject.Find("GUICam"));

            Assert.True(RunUntil(() => !PlayerTruck.IsStartAnimPlaying, 4f));
            GameObject cam = GameObject.Find("Main Camera");
            Assert.Equal("Follower", cam.transform.parent.name);
            Assert.True(cam.GetComponent<FadeInFadeOut>().enabled && PlayerTruck.IsFadeIn);
            Assert.NotNull(GameObject.Find("GUICam"));
            // The banner is requested only after the cut-scene.
            Assert.Contains(AdMobAndroid.Calls, c => c.StartsWith("createBanner"));
            QuietRoad();

            // The help panels slide in over the paused game, then "tap to continue" until a tap.
            Assert.True(RunUntil(() => GameEngine.IsPaused, 2f));
            Assert.True(RunUntil(() => GameObject.Find("HelpUI/08_TapContinue").transform.localScale.x > 0.85f, 8f));
            // The nitro panel has slid to its place, checked to two decimal places.
            Assert.Equal(-2.35f, GameObject.Find("HelpUI/04_Nitro").transform.localPosition.y, 2);
            Assert.False(PGS.PlayerProgress.IsShowHelp);
            Host.Step(30);
            // Thirty frames later the game is still paused; only a touch resumes it.
            Assert.True(GameEngine.IsPaused);
            Host.TouchAt(new Vector2(300f, 600f));
            Host.Step(2);
            Assert.False(GameEngine.IsPaused);
            Assert.Null(GameObject.Find("HelpUI/08_TapContinue"));
            // The tap removes the whole set of help panels, not only the prompt.
            Assert.Null(GameObject.Find("HelpUI/02_Health"));
        }

        [Fact]
        public void DrivingMovesAtBandSpeedShowsMilesRaisesDifficultyAndSwitchesOnTrains()
        {
            StartLevel();
            Listener listener = new GameObject("Listener").AddComponent<Listener>();
            NotificationCentre.AddObserver(listener, "DifficultyChange");
            // Each physics step moves it the band speed times the frame time: 80 a second when frames match the steps.
            Host.Step(20, 0.02f);
            float z = TruckAt.z;
            Host.Step(50, 0.02f);
            // 50 steps of 0.02 seconds is one second, so about 80 units at band speed 80.
            Assert.InRange(z - TruckAt.z, 79f, 81f);
            Assert.Equal(80, PlayerTruck.TruckCurrentSpeed);
            // The miles shown are read from the distance a frame's scripts saw, so they may be a frame behind the truck.
            double miles = -TruckAt.z * 0.000539956788998d;
            // The window is wider below because the text can trail the truck by a frame.
            Assert.InRange(double.Parse(Text("GamePlay_UI/10_Distance/Text")), miles - 0.011, miles + 0.006);

            // The trigger 1000 ahead of the start switches on trains and the chopper: a crossing is laid.
            Assert.False(PlayerTruck.IsTrainChopper);
            // Puts the truck 15 units past the trigger at -1000.
            MoveTruckTo(-1015f);
            Host.Step(3);
            Assert.True(PlayerTruck.IsTrainChopper);
            Assert.NotNull(GameObject.Find("TrainCrossing"));

            // At 3 and 6 miles the difficulty goes up; the band speed follows at level 3.
            MoveTruckTo(Miles(2.98f));
            // Miles(2.98) is about 37 units short of the three-mile mark, well under a second at
            // 80.
            Assert.True(RunUntil(() => GS.DifficultyLevel == GS.Difficulty.Two, 3f));
            Assert.Equal(1, listener.Count);
            // Level Two keeps band speed 80.
            Assert.Equal(80, PlayerTruck.TruckCurrentSpeed);
            Host.Run(2.1f);
            MoveTruckTo(Miles(5.98f));
            Assert.True(RunUntil(() => GS.DifficultyLevel == GS.Difficulty.Three, 3f));
            Assert.Equal(90, PlayerTruck.TruckCurrentSpeed);
            Assert.Equal(2, listener.Count);
            Assert.Equal("6", Text("GamePlay_UI/10_Distance/Text"));
        }

        [Fact]
        public void SpeedBandsRiseTenEveryTwoLevelsToFourteenAtMost()
        {
            StartLevel();
            // Each pair is a level and the band speed expected on reaching it: 5 gives 100, 13
            // gives 140, and 14 stays at 140.
            int[][] bands = { new[] { 5, 100 }, new[] { 7, 110 }, new[] { 9, 120 }, new[] { 11, 130 }, new[] { 13, 140 }, new[] { 14, 140 } };
            float miles = 3f;
            foreach (int[] band in bands)
            {
                // The level is set one below the target, so crossing the next mark raises it to
                // band[0].
                GS.DifficultyLevel = (GS.Difficulty)(band[0] - 1);
                Host.Run(2.1f);
                MoveTruckTo(Miles(miles - 0.02f));
                Assert.True(RunUntil(() => GS.IDifficulty == band[0], 2f));
                Assert.Equal(band[1], PlayerTruck.TruckCurrentSpeed);
                // The marks fall at 3, 6, 9, 12, 15 and 18 miles.
                miles += 3f;
            }
            Host.Run(2.1f);
            MoveTruckTo(Miles(miles - 0.02f));
            Host.Run(1f);
            // One more mark past 14 leaves the level at Fourteen.
            Assert.Equal(GS.Difficulty.Fourteen, GS.DifficultyLevel);
        }

        [Fact]
        public void SwipesChangeLaneWithinTheFourAndSwipeUpJumps()
        {
            StartLevel();
            Swipe(-0.3f, 0f);
            // A left drag moves toward higher x; halfway through the move, x lies between the
            // lanes.
            Assert.Equal((int)GS.CarPostion.Left, GS.CarPos);
            Assert.InRange(TruckAt.x, 2.4f, 6.5f);
            Host.Run(1.5f);
            Assert.InRange(TruckAt.x, 6.53f, 6.67f);
            // A second left swipe from the leftmost lane doesn't move the truck.
            Swipe(-0.3f, 0f);
            Assert.Equal((int)GS.CarPostion.Left, GS.CarPos);
            // Four right swipes go through x 2.3, -2.3 and -6.6; the fourth stays at -6.6, the
            // last lane.
            float[] lanes = { 2.3f, -2.3f, -6.6f, -6.6f };
            for (int i = 0; i < lanes.Length; i++)
            {
                Swipe(0.3f, 0f);
                Host.Run(1.5f);
                Assert.InRange(TruckAt.x, lanes[i] - 0.07f, lanes[i] + 0.07f);
            }
            Assert.Equal((int)GS.CarPostion.Extream, GS.CarPos);

            Swipe(0f, 0.25f);
            Assert.True(GS.MainTruck.animation.IsPlaying("jump"));
            // A jump doesn't change the lane.
            Assert.InRange(TruckAt.x, -6.67f, -6.53f);
            Assert.True(RunUntil(() => GameObject.Find("sounds/Truck_Jump").audio.isPlaying, 1f));
        }

        [Fact]
        public void AJumpLiftsTheTruckOverACarAndOverACrossingsTrainWhichCounts()
        {
            StartLevel();
            // A car 60 units ahead that the jump has to clear.
            GameObject car = Drop("tagGameOverCar", 60f);
            Swipe(0f, 0.25f);
            Assert.True(RunUntil(() => TruckAt.y > 5f, 0.5f));
            Assert.True(RunUntil(() => TruckAt.z < car.transform.position.z - 10f, 1f));
            Assert.True(RunUntil(() => !GS.MainTruck.animation.IsPlaying("jump"), 1f));
            Host.Step();
            // Once the jump animation ends, the truck is back on the road at y 0.
            Assert.Equal(0f, TruckAt.y);

            GameObject crossing = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Obstacles/TrainCrossing"), new Vector3(0f, 0f, TruckAt.z - 60f), Quaternion.identity);
            crossing.name = "TrainCrossing"; // as the world names it
            Transform train = crossing.transform.Find("Train");
            // The crossing is placed 60 units ahead and its train is moved into the truck's lane,
            // so only the jump avoids it.
            train.position = new Vector3(TruckAt.x, 0f, train.position.z);
            Swipe(0f, 0.25f);
            Assert.True(RunUntil(() => TruckAt.z < crossing.transform.position.z - 60f, 3f));
            Assert.Equal(GS.MaxLife, PlayerTruck.Health);
            Assert.False(PlayerTruck.IsHitTrain);
            // Health stays full, no hit is recorded and the jump counts once.
            Assert.Equal(1, PGS.PlayerProgress.A_TrainsJumped);
        }

        [Fact]
        public void TiltSteersWithinTheRoadBoundsHeadLightsKeepTheirAngle()
        {
            StartLevel("night", controls: ControlStyle.Accelerometer);
            Host.SetAcceleration(new Vector3(0.3f, -0.95f, 0f));
            Host.Step(3);
            // A rightward tilt yaws the truck between 11 and 13 degrees and moves it toward lower
            // x.
            Assert.InRange(GS.MainTruck.transform.eulerAngles.y, 11f, 13f);
            // The headlights keep a world yaw of 180 despite the truck's yaw.
            Assert.Equal(180f, GameObject.Find("Player_Truck/HeadLights").transform.eulerAngles.y, 1);
            Assert.True(TruckAt.x < 2.3f);
            Host.Run(5f);
            // The truck stops at the road bound near -7.4 to -8.3, and the yaw returns to 0 there.
            Assert.InRange(TruckAt.x, -8.3f, -7.4f);
            Assert.Equal(0f, GS.MainTruck.transform.eulerAngles.y, 1);
            Host.SetAcceleration(new Vector3(-0.3f, -0.95f, 0f));
            Host.Step(3);
            // A left tilt gives 347 to 349 degrees, which is -13 to -11.
            Assert.InRange(GS.MainTruck.transform.eulerAngles.y, 347f, 349f);
            // A small tilt to the left is in the dead zone, as one to the right is: no yaw.
            Host.SetAcceleration(new Vector3(-0.03f, -0.95f, 0f));
            Host.Step();
            Assert.Equal(0f, GS.MainTruck.transform.eulerAngles.y, 1);
            Host.SetAcceleration(new Vector3(-0.3f, -0.95f, 0f));
            Host.Run(8f);
            // Eight seconds of left tilt carry the truck across to the other bound.
            Assert.InRange(TruckAt.x, 7.4f, 8.3f);
        }

        [Fact]
        public void PaidPowersCostCoinsAndSayWhenNotAvailable()
        {
            StartLevel();
            Tap("GamePlay_UI/03_Nitro");
            Assert.Equal(NitroStatus.Running, PlayerTruck.NitroStatusInfo);
            Assert.Equal(400, PGS.PlayerProgress.Coins);
            // Reloading the preferences confirms the spent coins were saved.
            Assert.True(PGS.LoadPlayerPreferences() && PGS.PlayerProgress.Coins == 400);
            // Nitro runs at 160, double the opening band speed of 80.
            Assert.Equal(160, PlayerTruck.TruckCurrentSpeed);
            Assert.NotNull(GameObject.Find("Player_Truck/NOsFlame1"));
            Assert.True(GameObject.Find("Follower").GetComponent<SmoothFollow>().IsShake);
            Assert.True(GameObject.Find("Player_Truck/FXPowerIn").renderer.enabled);

            // Shield is not available during nitro: its message, unseen until then, zooms in.
            Assert.Equal(0f, GameObject.Find("Gameplay_Message/_shieldNotAvailable").transform.localScale.x);
            Tap("GamePlay_UI/02_Shield");
            Assert.True(MessageShown("_shieldNotAvailable"));
            Assert.Equal(400, PGS.PlayerProgress.Coins);
            // Nitro runs out within ten seconds, and speed, flame and shake return to normal.
            Host.Run(10f);
            Assert.Equal(NitroStatus.Ready, PlayerTruck.NitroStatusInfo);
            Assert.Equal(80, PlayerTruck.TruckCurrentSpeed);
            Assert.Null(GameObject.Find("Player_Truck/NOsFlame1"));
            Assert.False(GameObject.Find("Follower").GetComponent<SmoothFollow>().IsShake);

            Tap("GamePlay_UI/02_Shield");
            Assert.Equal(ShieldStatus.Running, PlayerTruck.ShieldStatusInfo);
            // The shield costs 200 coins: from 400 down to 200.
            Assert.Equal(200, PGS.PlayerProgress.Coins);
            Assert.NotNull(GameObject.Find("Player_Truck/RigCar_body/Shield0/Shield"));
            Tap("GamePlay_UI/03_Nitro");
            Assert.True(MessageShown("_nitroNotAvailable"));
            Host.Run(10f);
            Assert.Null(GameObject.Find("Player_Truck/RigCar_body/Shield0"));
            Assert.Equal(ShieldStatus.Ready, PlayerTruck.ShieldStatusInfo);

            // Repair: not at full health; with too few coins; else one health back.
            Tap("GamePlay_UI/01_Health");
            Assert.True(MessageShown("_healthNotRequire"));
            // Health below GS.MaxLife, so repair is allowed but the coins are short.
            PlayerTruck.Health = 2;
            Tap("GamePlay_UI/01_Health");
            Assert.True(MessageShown("_notEnoughCoin"));
            PGS.PlayerProgress.Coins = 350;
            // Waits 2.5 seconds so the message from the previous tap has passed.
            Host.Run(2.5f);
            Tap("GamePlay_UI/01_Health");
            Assert.Equal(GS.MaxLife, PlayerTruck.Health);
            // Repair costs 300 coins: from 350 down to 50.
            Assert.Equal(50, PGS.PlayerProgress.Coins);
            Assert.NotNull(GameObject.Find("Gameplay_Message/_healthImproved"));
            Host.Run(2.5f);
            Tap("GamePlay_UI/03_Nitro");
            Assert.True(MessageShown("_notEnoughCoin"));
            Tap("GamePlay_UI/02_Shield");
            // With 50 coins, neither nitro nor the shield starts.
            Assert.Equal(NitroStatus.Ready, PlayerTruck.NitroStatusInfo);
            Assert.Equal(ShieldStatus.Ready, PlayerTruck.ShieldStatusInfo);
            Assert.Equal(50, PGS.PlayerProgress.Coins);
        }

        [Fact]
        public void CashCountsTimesTheMultiplierAndBumpsGivePowersThatRunOut()
        {
            StartLevel();
            float coins = PGS.PlayerProgress.Coins;
            Drop("tagCurrencyOneDollor", 10f);
            Host.Run(0.3f);
            // A one-dollar pickup adds one coin without a multiplier.
            Assert.Equal(coins + 1, PGS.PlayerProgress.Coins);

            // The first power ever given is the multiplier or the magnet.
            Drop("tagAnimBarrel", 10f);
            Host.Run(1.5f);
            Assert.True(PGS.PlayerProgress.IsHelpPowerGiven);
            Assert.True(PlayerTruck.CoinXStatusInfo == CoinMultiplierStatus.X2 || PlayerTruck.MagnetStatusInfo == MagnetStatus.Active);
            Assert.NotNull(GameObject.Find(PlayerTruck.MagnetStatusInfo == MagnetStatus.Active ? "Gameplay_Message/_magnetCollected" : "Gameplay_Message/_2xCoinCollected"));

            // When the multiplier was given, a coin counts twice; the magnet is then started by
            // reflection for the check below.
            if (PlayerTruck.MagnetStatusInfo != MagnetStatus.Active)
            {
                coins = PGS.PlayerProgress.Coins;
                Drop("tagCurrencyOneDollor", 10f);
                Host.Run(0.3f);
                Assert.Equal(coins + 2, PGS.PlayerProgress.Coins);
                StartPower("ActiveMagnetPower");
                Host.Run(1.1f);
            }
            // The magnet pulls a coin in from another lane.
            coins = PGS.PlayerProgress.Coins;
            GameObject coin = Drop("tagCurrencyOneDollor", 20f);
            // Moved to the lane at x -6.6, away from the truck.
            coin.transform.position = new Vector3(-6.6f, 0.5f, coin.transform.position.z);
            Host.Run(0.5f);
            // A destroyed UnityEngine.Object compares as false, so this means the coin was
            // collected.
            Assert.False(coin);
            Assert.True(PGS.PlayerProgress.Coins > coins);
        }

        [Fact]
        public void MultiplierAndMagnetLastTenSecondsMorePerPickupThenTheirButtonsHide()
        {
            StartLevel();
            // The argument 2 gives the X2 multiplier.
            StartPower("ActiveCoinXPower", 2);
            StartPower("ActiveMagnetPower");
            Host.Run(1.1f);
            // The multiplier button has slid into view.
            Assert.Equal(0.56f, GameObject.Find("GamePlay_UI/04_2x").transform.localPosition.y, 1);
            // A second pickup at 1.1 seconds adds ten more seconds: at 11.3 seconds the magnet is
            // off but the multiplier is still X2.
            StartPower("ActiveCoinXPower", 2);
            Host.Run(9.5f);
            Assert.Equal(MagnetStatus.Active, PlayerTruck.MagnetStatusInfo);
            Host.Run(0.7f);
            Assert.Equal(CoinMultiplierStatus.X2, PlayerTruck.CoinXStatusInfo);
            Assert.Equal(MagnetStatus.Deactive, PlayerTruck.MagnetStatusInfo);
            Host.Run(1.2f);
            // The magnet button hides at y 5.5 once the magnet ends.
            Assert.Equal(5.5f, GameObject.Find("GamePlay_UI/05_Magnet").transform.localPosition.y, 1);
            Assert.False(GameObject.Find("Player_Truck/FXMagnet").renderer.enabled);
            Host.Run(9f);
            // About 21.5 seconds after the first pickup, the multiplier has ended too.
            Assert.Equal(CoinMultiplierStatus.X1, PlayerTruck.CoinXStatusInfo);
            Host.Run(1.2f);
            Assert.Equal(5.5f, GameObject.Find("GamePlay_UI/04_2x").transform.localPosition.y, 1);

            // A hit ends both; the next pickups last ten seconds, not the time left over as well.
            StartPower("ActiveCoinXPower", 2);
            StartPower("ActiveMagnetPower");
            Host.Run(2f);
            // A spike strip 12 units ahead hits the truck within the four seconds.
            Drop("tagSpikeStrip", 12f);
            Host.Run(4f);
            Assert.Equal(MagnetStatus.Deactive, PlayerTruck.MagnetStatusInfo);
            StartPower("ActiveCoinXPower", 2);
            StartPower("ActiveMagnetPower");
            // 11.3 seconds after the new pickups both have ended, so no time from before the hit
            // was carried over.
            Host.Run(11.3f);
            Assert.Equal(MagnetStatus.Deactive, PlayerTruck.MagnetStatusInfo);
            Assert.Equal(CoinMultiplierStatus.X1, PlayerTruck.CoinXStatusInfo);
        }

        [Fact]
        public void TenthNitroShieldRepairAndCleanRunsShowMissionPopUps()
        {
            StartLevel();
            PlayerPreferance p = PGS.PlayerProgress;
            p.Coins = 2000;
            // Each counter is at 9, so the next use is the tenth and shows its pop-up.
            p.A_NitrosUsed = p.A_ShieldsUsed = p.A_RepairsUsed = 9;
            Tap("GamePlay_UI/03_Nitro");
            Assert.Equal("Use Nitro power 10 times.", Text("MissionPopUp(Clone)/Text"));
            Assert.True(p.A_10Nitros);
            Host.Run(2.5f);
            // The pop-up is gone within 2.5 seconds.
            Assert.Null(GameObject.Find("MissionPopUp(Clone)"));
            // Waits for nitro to end, since the shield can't start during nitro.
            Host.Run(9f);
            Tap("GamePlay_UI/02_Shield");
            Assert.Equal("Use Shield power 10 times.", Text("MissionPopUp(Clone)/Text"));
            // Health below the maximum so the repair tap acts.
            PlayerTruck.Health = 2;
            Host.Run(2.5f);
            Tap("GamePlay_UI/01_Health");
            Assert.Equal("Use Health power 10 times.", Text("MissionPopUp(Clone)/Text"));
            Assert.True(p.A_10Shields && p.A_10Repairs);

            string[] runs = { "Clean run for 10 miles.", "Clean run for 20 miles.", "Clean run for 30 miles." };
            for (int i = 0; i < runs.Length; i++)
            {
                Host.Run(2.5f);
                // Just past 10, 20 and 30 miles. The road is quiet and nothing was hit, so each
                // run is clean.
                MoveTruckTo(Miles(10f * (i + 1) + 0.01f));
                Assert.True(RunUntil(() => GameObject.Find("MissionPopUp(Clone)"), 1f));
                Assert.Equal(runs[i], Text("MissionPopUp(Clone)/Text"));
            }
            Assert.True(p.A_10Clear && p.A_20Clear && p.A_30Clear);
        }

        [Fact]
        public void NewPlayerGetsJumpHelpInSlowMotionThenSwipeHelpThenFinalHelp()
        {
            StartLevel(newPlayer: true);
            Assert.True(RunUntil(() => GameObject.Find("HelpUI/09_JumpHelp"), 10f));
            // The jump help runs the game at a 0.3 time scale until the jump.
            Assert.Equal(0.3f, Time.timeScale, 2);
            QuietRoad();
            Swipe(0f, 0.25f);
            Assert.True(RunUntil(() => !PGS.PlayerProgress.IsJumpHelp, 3f));
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(GameObject.Find("HelpUI/09_JumpHelp"));

            Assert.True(RunUntil(() => GameObject.Find("HelpUI/10_SwipeHelp"), 1f));
            Assert.False(PGS.PlayerProgress.IsControlHelp);
            Assert.True(RunUntil(() => !GameObject.Find("HelpUI/10_SwipeHelp"), 5f));
            Assert.True(RunUntil(() => GameObject.Find("HelpUI/12_FinalHelp"), 3f));
            Assert.False(PGS.PlayerProgress.IsFinalHelpText);
            // The final help sets the GamePlay layer while it shows, and the layer returns to Base
            // once it hides.
            Assert.Equal("GamePlay", GameEngine.CurrentLayer);
            Assert.True(RunUntil(() => !GameObject.Find("HelpUI/12_FinalHelp"), 7f));
            Assert.Equal("Base", GameEngine.CurrentLayer);
        }

        [Fact]
        public void CameraFollowsShakesDuringNitroAndFreezesWhilePausedWithFlames()
        {
            StartLevel();
            Transform follower = GameObject.Find("Follower").transform;
            Host.Step();
            // The follower sits 15 units behind the truck in z, at height 5.96, with LookTo at the
            // same z.
            Assert.Equal(TruckAt.z + 15f, follower.position.z, 1);
            Assert.Equal(5.96f, follower.position.y, 2);
            Assert.Equal(TruckAt.z + 15f, GameObject.Find("LookTo").transform.position.z, 1);

            Tap("GamePlay_UI/03_Nitro");
            Host.Step(5);
            Assert.InRange(follower.position.x - TruckAt.x, -0.075f, 0.075f);
            // During nitro the shake moves the follower off the truck's x, by at most 0.075.
            Assert.NotEqual(TruckAt.x, follower.position.x);
            float scale = GameObject.Find("Player_Truck/NOsFlame1").transform.localScale.x;
            // The nitro flame's scale changes between 1.1 and 1.7.
            Assert.InRange(scale, 1.1f, 1.7f);

            Tap("GamePlay_UI/07_PauseButton");
            Assert.True(GameEngine.IsPaused);
            Vector3 held = follower.position;
            MoveTruckTo(TruckAt.z - 50f);
            Host.Step(3);
            // While paused, the follower holds its position even though the truck moved 50 units.
            Assert.Equal(held, follower.position);

        }
    }
}
