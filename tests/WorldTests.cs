/*
 * Exercises the level's spawning and rules: each test runs start-up, turns off every help flag,
 * loads a level, then steps the host at a fixed 0.02 s frame, moves the truck by setting its
 * position and inspects the objects ResourcesLoad on "00_ScriptObject_SS" creates. The truck
 * drives towards negative z, so "ahead" is smaller z and distances ahead are checked as negative
 * differences from TruckZ. Spawn timers count from start, the level time after its first frame,
 * and RunTo aims just past a timer's firing, such as 2.05 s for the first car.
 */
using System.Linq;
using System.Reflection;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WorldTests : GameTest
    {
        /// <summary>
        /// Any error the host logged during a test fails it here, after its own assertions.
        /// </summary>
        public override void Dispose() { Assert.Empty(Host.Errors); base.Dispose(); }

        const float Frame = 0.02f; // 50 frames a second: one fixed step a frame, the truck at its band speed

        static float TruckZ { get { return P(GS.MainTruck).z; } }

        static Vector3 P(GameObject g) { return g.transform.position; }

        static Vector3 P(Component c) { return c.transform.position; }
        /// <summary>
        /// Found anew on each use, so it always refers to the loaded level's spawner.
        /// </summary>
        static ResourcesLoad World { get { return GameObject.Find("00_ScriptObject_SS").GetComponent<ResourcesLoad>(); } }

        float start;

        // A player who has seen every help, in the level after the cut-scene; the truck touches nothing (crashes are CrashTests'),
        // trains and chopper switched on as the medium-difficulty trigger does.
        void StartLevel(string level = "mountain", bool trainChopper = false)
        {
            Application.LoadLevel(Example.Scenes.First);
            Assert.True(RunUntil(() => Application.loadedLevelName == PGS.SceneName)); // the start-up's look-ups done
            NotificationCentre.PostNotification(null, "ReadXMLFromWeb");
            PlayerPreferance p = PGS.PlayerProgress;
            p.IsObstacleHelp = p.IsShowHelp = p.IsJumpHelp = p.IsControlHelp = p.IsFinalHelpText = false;
            Application.LoadLevel(level);
            // One step lets the level's objects appear before start is taken as the moment its
            // spawn timers began.
            Host.Step();
            start = Time.time;
            Assert.True(RunUntil(() => !PlayerTruck.IsStartAnimPlaying, 5f));
            // With its collider off the truck cannot hit anything the spawners place.
            GS.MainTruck.collider.enabled = false;
            PlayerTruck.IsTrainChopper = trainChopper;
        }

        static void Run(float seconds) { Host.Run(seconds, Frame); }

        static void Step(int frames = 2) { Host.Step(frames, Frame); }

        // To that time after the level's load, when its spawn timers started.
        void RunTo(float levelTime) { Run(start + levelTime - Time.time); }

        static bool Until(System.Func<bool> condition, float seconds)
        {
            // Steps one frame at a time, counting 0.02 s per frame, then tests the condition once
            // more so a condition met on the last frame still returns true.
            for (float t = 0f; t < seconds && !condition(); t += Frame) Step(1);
            return condition();
        }

        static void MoveTruckTo(float z) { GS.MainTruck.transform.position = new Vector3(P(GS.MainTruck).x, 0f, z); }

        static T[] All<T>() where T : Component { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        /// <summary>
        /// Matching by prefix also finds clones whose names end in "(Clone)".
        /// </summary>
        static GameObject[] Named(string prefix) { return Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.name.StartsWith(prefix)).ToArray(); }

        static GameObject Crossing(float z)
        {
            var crossing = Spawn("Prefabs/Obstacles/TrainCrossing", 0f, z);
            crossing.name = "TrainCrossing";
            // The crossing is renamed so Find("TrainCrossing") reaches it, and stored in
            // AddTrainCorssing.TrainCrossing as the current crossing.
            return AddTrainCorssing.TrainCrossing = crossing;
        }

        static GameObject Spawn(string path, float x, float z) { return (GameObject)Object.Instantiate(Resources.Load(path), new Vector3(x, 0f, z), Quaternion.identity); }

        [Fact]
        public void RoadKeepsThreePatchesAndLaysANewOneWhenOneIs2000Behind()
        {
            StartLevel();
            // Three patches 1000 apart lie at 0, -1000 and -2000 when the level starts.
            Assert.Equal(new[] { -2000f, -1000f, 0f }, All<RemoveRoad>().Select(r => P(r).z).OrderBy(z => z));
            // At -2001 the truck is more than 2000 past the patch at 0, so that patch goes and a
            // new one is laid at -3000, keeping the count at 3.
            MoveTruckTo(-2001f);
            Step();
            Assert.Equal(new[] { -3000f, -2000f, -1000f }, All<RemoveRoad>().Select(r => P(r).z).OrderBy(z => z));
            Assert.Equal(3, ResourcesLoad.NoOfRoadPatches);
        }

        [Fact]
        public void MilestoneReachedPlacesTheNext5000AheadWithAPoliceRadioAtTheSettingsVolume()
        {
            StartLevel();
            PGS.PlayerProgress.SFXVolume = 0.4f;
            // Stopped first so the single radio found playing below is the milestone's.
            foreach (AudioSource radio in World.PoliceRadio) radio.Stop();
            Run(2f);
            // Total distance equals how far the truck has come from 0, to whole units.
            Assert.Equal(-TruckZ, SphereAdd.TotalDist, 0);
            MoveTruckTo(P(GS.MileStone).z - 1f);
            Step();
            // With the truck 1 past the milestone, the next one must lie about 5000 further ahead.
            Assert.InRange(P(GS.MileStone).z - TruckZ, -5001f, -4990f);
            var played = World.PoliceRadio.Single(r => r.isPlaying);
            Assert.Equal(0.4f, played.volume);
            Assert.Equal(!PGS.PlayerProgress.IsSFX, played.mute);
        }

        [Fact]
        public void TrafficEvery4sInLanesInTurnDrivesAtItsLaneSpeedUntil50Behind()
        {
            StartLevel();
            RunTo(2.05f);
            var first = All<TrafficVehicle>().Single();
            Assert.Equal(2.3f, P(first).x);
            RunTo(5.9f);
            // Recorded at 5.9 s; RunTo(6.02f) and Run(0.88f) then add 1 s, so the gap equals the
            // lane's speed for one second, within 10%.
            float z = P(first).z;
            RunTo(6.02f);
            var second = All<TrafficVehicle>().Single(c => c != first);
            Assert.StartsWith("Vehicle_", second.name);
            Assert.Equal(6.6f, P(second).x);
            // The second car, 4 s after the first in the next lane, lies between 495 and 801
            // ahead.
            Assert.InRange(P(second).z - TruckZ, -801f, -495f);
            Run(0.88f);
            Assert.InRange(z - P(first).z, GS.TrafficVehicleSpeed(2.3f) * 0.9f, GS.TrafficVehicleSpeed(2.3f) * 1.1f);
            RunTo(10.05f);
            var third = All<TrafficVehicle>().Single(c => P(c).x == -2.3f);
            Assert.Equal(180f, third.transform.eulerAngles.y, 1);
            z = P(third).z;
            Run(0.5f);
            // Turned to 180 degrees in the -2.3 lane, the car's z grows, towards the truck.
            Assert.True(P(third).z > z); // the other side of the road comes towards the truck
            MoveTruckTo(P(third).z - 51f);
            Step(10);
            // 51 units behind the truck the car is destroyed, and a destroyed object tests false.
            Assert.False(third);

            // Then -6.6 twice (the wrapping call keeps the last lane), 2.3; with jump help Vehicle_Car1 200-249 ahead, held at -2.3.
            float[] lanes = { -6.6f, -6.6f, 2.3f, 6.6f, -2.3f };
            for (int i = 0; i < lanes.Length; i++)
            {
                // Jump help is on from the fourth call, which moves the car into the lane given
                // above.
                PGS.PlayerProgress.IsJumpHelp = i >= 3;
                TrafficVehicle[] before = All<TrafficVehicle>();
                World.SendMessage("AddTrafficeVehical");
                var car = All<TrafficVehicle>().Except(before).Single();
                Assert.Equal(lanes[i], P(car).x);
                if (i >= 3)
                {
                    Assert.Equal("Vehicle_Car1(Clone)", car.name);
                    Assert.InRange(P(car).z - TruckZ, -250f, -200f);
                }
            }
        }

        [Fact]
        public void TrafficCarDriftsAndStopsBeforeACrossingForGoodOffTheRoadAndNearTheTruck()
        {
            StartLevel();
            var car = Spawn("Prefabs/TrafficVehicle/Vehicle_Car2", -2.3f, TruckZ - 900f).GetComponent<TrafficVehicle>();
            car.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            // The crossing lies 45 units in front of the oncoming car, between it and the truck.
            Crossing(TruckZ - 855f);
            Step(10);
            Assert.NotEqual(-2.3f, P(car).x);
            // The car must either stop or leave the road (x outside -10 to 10) within 5 s, after
            // which its x stays put for a full second.
            Assert.True(Until(() => car.IsCarStopped || !GameEngine.Between(P(car).x, -10, 10), 5f));
            float x = P(car).x;
            Run(1f);
            Assert.Equal(x, P(car).x);

            var ahead = Spawn("Prefabs/TrafficVehicle/Vehicle_Car3", 6.6f, TruckZ - 30f).GetComponent<TrafficVehicle>();
            Step();
            // A car 30 ahead of the truck in the outer lane stops at once.
            Assert.True(ahead.IsCarStopped);
        }

        [Fact]
        public void ObstacleEvery25s1000AheadCollidersOnNearTheTruckRemoved50Behind()
        {
            StartLevel();
            RunTo(5.05f);
            var obstacle = GameObject.Find("_Obstacles");
            // The first obstacle, at 5 s, lands roughly 1000 ahead in one of the four lanes,
            // collider off.
            Assert.InRange(P(obstacle).z - TruckZ, -1101f, -995f);
            Assert.Contains(Mathf.Abs(P(obstacle).x), new[] { 6.6f, 2.3f });
            Assert.False(obstacle.collider.enabled);
            // The collider is on only near the truck: on at 49 before the obstacle, off again at
            // 21 past it, and the obstacle is gone at 50 past.
            MoveTruckTo(P(obstacle).z + 49f);
            Step();
            Assert.True(obstacle.collider.enabled);
            MoveTruckTo(P(obstacle).z - 21f);
            Step();
            Assert.False(obstacle.collider.enabled);
            MoveTruckTo(P(obstacle).z - 50f);
            Step();
            Assert.False(obstacle);
            // No second obstacle at 29.9 s but one at 30.05 s, 25 s after the first.
            RunTo(29.9f);
            Assert.Null(GameObject.Find("_Obstacles"));
            RunTo(30.05f);
            Assert.NotNull(GameObject.Find("_Obstacles"));
        }

        [Fact]
        public void ObstacleHelpTyresIn66LanePauseNearThemCloseAfter5sOrOnATap()
        {
            StartLevel();
            var help = GameObject.Find("11_ObsteclesHelp");
            foreach (bool tap in new[] { false, true })
            {
                // Reactivated on each pass because the previous pass hid it.
                help.SetActiveRecursively(true); // as a new player's level has it
                PGS.PlayerProgress.IsObstacleHelp = true;
                PlayerTruck.IsObstacleTap = false;
                World.SendMessage("AddObstacles");
                Step(1);
                var tyres = GameObject.Find("_Obstacles");
                Assert.Equal("tagAnimTyreBunch", tyres.tag);
                Assert.Equal(6.6f, P(tyres).x);
                Assert.Null(GameObject.Find("11_ObsteclesHelp"));
                MoveTruckTo(P(tyres).z + 29f);
                Step();
                // At 29 before the tyres the help shows, time stops and the flag is cleared so it
                // shows only once.
                Assert.NotNull(GameObject.Find("11_ObsteclesHelp/00_Image"));
                Assert.Equal(0f, Time.timeScale);
                Assert.False(PGS.PlayerProgress.IsObstacleHelp);
                // Untapped: 240 frames (4.8 s) leave the help open and 15 more (5.1 s) close it;
                // tapped, a touch and 2 frames close it.
                Host.Step(tap ? 0 : 240, Frame);
                Assert.NotNull(GameObject.Find("11_ObsteclesHelp"));
                if (tap) Host.TouchAt(new Vector2(360f, 640f));
                Host.Step(tap ? 2 : 15, Frame);
                Assert.Null(GameObject.Find("11_ObsteclesHelp"));
                Assert.Equal(1f, Time.timeScale);
                Assert.True(PlayerTruck.IsObstacleTap);
                // Past the tyres by 60 so they are removed before the second pass.
                MoveTruckTo(P(tyres).z - 60f);
                Step();
            }
        }

        [Fact]
        public void SpikesAvoidedAndTrainsJumpedShowMissionsAt5_10_20And10_15_25()
        {
            StartLevel();
            PlayerPreferance p = PGS.PlayerProgress;
            foreach (int[] step in new[] { new[] { 3, 0 }, new[] { 4, 5 }, new[] { 9, 10 }, new[] { 19, 20 } })
            {
                // The counter is set one short of each step, so a strip 50 behind the truck raises
                // it; 4 has no mission, while 5, 10 and 20 each show their pop-up.
                p.A_SpikesAvoided = step[0];
                Spawn("Prefabs/Obstacles/SpikeStrip", 0f, TruckZ + 50f);
                Step();
                Assert.Equal(step[0] + 1, p.A_SpikesAvoided);
                Assert.Equal(step[1] > 0, Named("MissionPopUp").Any(m => m.GetComponent<MissionPopUp>().MissionText.text == "Avoid " + step[1] + " spike strips."));
            }
            Assert.True(p.A_5Spikes && p.A_10Spikes && p.A_20Spikes);
            // A strip that hit the truck is not counted, and the hit flag is cleared.
            PlayerTruck.IsSpikeHit = true;
            Spawn("Prefabs/Obstacles/SpikeStrip", 0f, TruckZ + 50f);
            Step();
            Assert.Equal(20, p.A_SpikesAvoided);
            Assert.False(PlayerTruck.IsSpikeHit);
            foreach (int[] step in new[] { new[] { 9, 10 }, new[] { 14, 15 }, new[] { 24, 25 } })
            {
                // Each crossing 50 behind the truck adds one jumped train, reaching 10, 15 and 25
                // with their pop-ups.
                p.A_TrainsJumped = step[0];
                Crossing(TruckZ + 50f);
                Step();
                Assert.Equal(step[1], p.A_TrainsJumped);
                Assert.Contains(Named("MissionPopUp"), m => m.GetComponent<MissionPopUp>().MissionText.text == "Jump over " + step[1] + " trains.");
            }
            Assert.True(p.A_10Trains && p.A_15Trains && p.A_25Trains);
        }

        [Fact]
        public void SceneryAlternatesSidesWalkingTheListAndKeepsAwayFromTheCrossing()
        {
            StartLevel();
            RunTo(10.05f);
            var first = Named("_0EnvObjects").Single();
            // The first scenery item, at 10 s, stands on the left, about 1300 ahead.
            Assert.InRange(P(first).x, -60f, -40f);
            Assert.InRange(P(first).z - TruckZ, -1305f, -1295f);
            // A crossing 10 beyond the next slot pushes the following item 150 past the crossing,
            // on the right side.
            var crossing = Crossing(TruckZ - 1310f);
            World.SendMessage("AddEnvObject");
            var second = Named("_0EnvObjects").Single(g => g != first);
            Assert.InRange(P(second).x, 80f, 90f);
            Assert.Equal(P(crossing).z - 150f, P(second).z);
        }

        [Fact]
        public void CashPackEvery3s500AheadInALaneButNotNearTheObstacleOrTheCrossing()
        {
            StartLevel();
            RunTo(5.05f);
            // Removed so the obstacle does not hold back the pack at 10 s.
            Object.Destroy(GameObject.Find("_Obstacles"));
            RunTo(10.05f);
            var pack = Named("DollorPack").Single();
            // Packs use ±6.5 for the outer lanes, not the cars' ±6.6.
            Assert.Contains(P(pack).x, new[] { -6.5f, -2.3f, 2.3f, 6.5f });
            Assert.InRange(P(pack).z - TruckZ, -505f, -495f);
            Assert.Equal("tagCurrencyOneDollor", pack.transform.GetChild(0).tag);
            Object.Destroy(pack);
            Step(1);
            // A barrel named as an obstacle 500 ahead blocks every pack across ten spawn calls.
            Spawn("Prefabs/Obstacles/0_Barrel", 6.6f, TruckZ - 500f).name = "_Obstacles";
            for (int i = 0; i < 10; i++) World.SendMessage("AddCurrency");
            Assert.Empty(Named("DollorPack"));
        }

        [Fact]
        public void ChopperPassDropsAWeapon200AheadWhichSettlesOnTheRoadAndSounds()
        {
            StartLevel("mountain", true);
            var chopper = GameObject.Find("GamePlayPrefeb/ChopperParent");
            World.SendMessage("AddChopper");
            Assert.Equal(-5f, P(chopper).x);
            Assert.Equal(ChopperPosition.Entry, Chopper.ChopperCurrPosition);
            Assert.True(Until(() => All<Chopper_Weapons>().Any(), 6f));
            var weapon = All<Chopper_Weapons>().First();
            // Both z values are negative, so a larger absolute value puts the weapon more than 150
            // further ahead than the truck.
            Assert.True(Mathf.Abs(P(weapon).z) - Mathf.Abs(TruckZ) > 150f);
            Run(1.1f);
            // Settled height and sound depend on the kind: 0.2 and "Spikes" for a spike strip,
            // 0.05 and "Mine_Activation" otherwise.
            Assert.Equal(weapon.tag == "tagSpikeStrip" ? 0.2f : 0.05f, P(weapon).y, 2);
            Assert.True(GameObject.Find("sounds/" + (weapon.tag == "tagSpikeStrip" ? "Spikes" : "Mine_Activation")).audio.isPlaying);
            Assert.Equal(All<Chopper_Weapons>().Any(w => w.tag == "tagSpikeStrip"), PlayerTruck.IsSpikeActive);
            Run(4f);
            // Within 4 more seconds the chopper's pass ends and it is parked at (0, 13, 20).
            Assert.Equal(ChopperPosition.None, Chopper.ChopperCurrPosition);
            Assert.Equal(new Vector3(0f, 13f, 20f), P(chopper));
        }

        [Fact]
        public void Crossing2500AheadRunsItsTrainWithSoundNextFromTheOtherSideOnceRemoved()
        {
            StartLevel("mountain", true);
            Step(1);
            var crossing = GameObject.Find("TrainCrossing");
            Assert.InRange(P(crossing).z - TruckZ, -2510f, -2490f);
            var train = crossing.transform.Find("Train");
            float x = train.position.x;
            Run(1f);
            // The train moves along +x by TrainSpeed each second, silent until the truck is 399
            // before the crossing.
            Assert.Equal(PlayerTruck.TrainSpeed, train.position.x - x, 0);
            Assert.False(train.audio.isPlaying);
            MoveTruckTo(P(crossing).z + 399f);
            Step();
            Assert.True(train.audio.isPlaying);
            Assert.False(train.Find("collider1").collider.enabled);
            MoveTruckTo(P(crossing).z + 249f);
            Step();
            Assert.True(train.Find("collider1").collider.enabled); // crossing parts switch on 250 before it
            // 50 past the crossing it is removed; the next one appears about 2500 ahead with its
            // train moving along -x, and one jump is counted.
            MoveTruckTo(P(crossing).z - 50f);
            Step(3);
            Assert.False(crossing);
            var next = GameObject.Find("TrainCrossing");
            Assert.InRange(P(next).z - TruckZ, -2510f, -2490f);
            x = next.transform.Find("Train").position.x;
            Run(1f);
            Assert.True(next.transform.Find("Train").position.x < x);
            Assert.Equal(1, PGS.PlayerProgress.A_TrainsJumped);
        }

        [Fact]
        public void DifficultySpeedsTrafficAndChopperAddsCopBlocksAndAllStopsAtTheEnd()
        {
            StartLevel("dry", true);
            GS.DifficultyLevel = GS.Difficulty.Five;
            NotificationCentre.PostNotification(null, "DifficultyChange");
            int cars = All<TrafficVehicle>().Length;
            Run(3.05f);
            // At difficulty five three more cars appear in 3.05 s.
            Assert.Equal(cars + 3, All<TrafficVehicle>().Length);
            // The private obstacle list is read by reflection; four entries must be cop road
            // blocks.
            string[] obstacles = (string[])typeof(ResourcesLoad).GetField("strGoObstacles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(World);
            Assert.Equal(4, obstacles.Count(o => o.StartsWith("3_CopTruckRoadBlock")));
            Run(7.5f);
            Assert.NotEqual(ChopperPosition.None, Chopper.ChopperCurrPosition); // from difficulty 3: 10 s on, then every 45 s
            Assert.True(Until(() => Chopper.ChopperCurrPosition == ChopperPosition.None, 10f));
            // Once the end animation runs, 60 s more must not raise the object count above the
            // count taken after its first frame.
            PlayerTruck.IsEndAnimPlaying = true;
            Step(1);
            int spawned = Object.FindObjectsOfType(typeof(GameObject)).Length;
            Run(60f);
            Assert.InRange(Object.FindObjectsOfType(typeof(GameObject)).Length, 0, spawned);
        }
    }
}
