using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static readonly string[] Cars = { "Vehicle_Car1", "Vehicle_Car2", "Vehicle_Car3", "Vehicle_Car4", "Vehicle_Car5", "Vehicle_Car6" };
        static readonly string[] Trucks = { "Vehicle_GarbageTruck", "Vehicle_OilTruck", "Vehicle_Truck", "Vehicle_WoodLogTruck" };
        static readonly string[] Scenery = { "0_Env_Huts", "1_Env_Huts", "2_Env_Huts", "3_Env_MountainHut", "Env_HouseRamp", "Env_WareHouse", "Env_PlaneCrash", "A_Env_Horse", "B_Env_Horse", "0_CarCrash", "Env_Factory1", "Env_Factory2", "Env_WaterTankWindMild", "Env_Camels", "Env_WoodLog" };

        /// <summary>The world spawned around the run: traffic, obstacles by tag, cash packs, scenery, crossings, chopper weapons.</summary>
        static partial void AddLevelPrefabs()
        {
            // Each vehicle gets its game-over tag and a trigger box for its kind: cars 2 by 2 by
            // 4, trucks 3 by 2 by 10.
            foreach (string car in Cars) Host.RegisterPrefab("Prefabs/TrafficVehicle/" + car, go => BuildVehicle(go, "tagGameOverCar", 2f, 4f));
            foreach (string truck in Trucks) Host.RegisterPrefab("Prefabs/TrafficVehicle/" + truck, go => BuildVehicle(go, "tagGameOverTruck", 3f, 10f));
            // Pairs of prefab name and tag. The container takes the truck's game-over tag, so
            // wherever that tag is checked it is handled as a truck.
            foreach (string[] o in new[] { new[] { "0_BunchTyre", "tagAnimTyreBunch" }, new[] { "0_Barrel", "tagAnimBarrel" }, new[] { "0_Oil_Barrel", "tagAnimBarrel" }, new[] { "1_CartoonBox", "tagAnimBox" }, new[] { "1_RoadBlock", "tagAnimRoadBlock" }, new[] { "0_Container", "tagGameOverTruck" } })
            {
                // Copied to a local so each lambda keeps its own tag, rather than reading the loop
                // variable when the prefab is built later.
                string tag = o[1];
                Host.RegisterPrefab("Prefabs/Obstacles/" + o[0], go =>
                {
                    go.tag = tag;
                    Box(go, new Vector3(3f, 2f, 3f));
                    go.AddComponent<CollidorSettings>();
                    go.AddComponent<ObstaclesRemove>();
                });
            }
            for (int n = 1; n <= 4; n++)
            {
                // Needed because a for variable is shared by all iterations. Without this copy
                // every lambda would read 5.
                int open = n;
                Host.RegisterPrefab("Prefabs/Obstacles/3_CopTruckRoadBlock" + n, go => BuildCopBlock(go, open));
            }
            Host.RegisterPrefab("Prefabs/Obstacles/SpikeStrip", go => BuildWeapon(go, "tagSpikeStrip"));
            Host.RegisterPrefab("Prefabs/Obstacles/Laser_Mine", go => BuildWeapon(go, "tagGameOverMine"));
            Host.RegisterPrefab("Prefabs/Obstacles/TrainCrossing", go => BuildCrossing(go, -1));
            Host.RegisterPrefab("Prefabs/Obstacles/TrainCrossing2", go => BuildCrossing(go, 1));
            int[] coins = { 3, 5, 7, 10 };
            for (int n = 0; n < coins.Length; n++)
            {
                // Copied for the same reason; a lambda reading n would get 4 and index past the
                // end of coins. Pack 00 holds 3 coins, 01 holds 5, 02 holds 7 and 03 holds 10.
                int count = coins[n];
                Host.RegisterPrefab("Prefabs/Dollor/DollorPack0" + n, go =>
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Coins line up 12 apart along -z, so a pack of 10 runs from z 0 to -108.
                        GameObject coin = LevelObject("Coin" + i, go, new Vector3(0f, 1f, -12f * i));
                        coin.tag = "tagCurrencyOneDollor";
                        coin.AddComponent<MeshRenderer>();
                        Box(coin, Vector3.one);
                    }
                    go.AddComponent<ObstaclesRemove>();
                });
            }
            foreach (string env in Scenery) Host.RegisterPrefab("Prefabs/Environment/" + env, go => go.AddComponent<ObstaclesRemove>());
        }

        /// <summary>The level's own world objects: road patch, chopper, obstacle help panel.</summary>
        static partial void AddLevelWorld(GameObject scripts)
        {
            scripts.transform.Find("Road").gameObject.AddComponent<RemoveRoad>();
            foreach (AudioSource radio in scripts.GetComponent<ResourcesLoad>().PoliceRadio) radio.clip = new AudioClip { name = "Police_Radio" };
            GameObject chopperParent = GameObject.Find("GamePlayPrefeb/ChopperParent");
            chopperParent.AddComponent<AudioSource>().clip = new AudioClip { name = "Chopper" };
            chopperParent.AddComponent<Chopper>().ChopperLight = LevelObject("ChopperLight", chopperParent, Vector3.zero);
            GameObject help = LevelObject("11_ObsteclesHelp", GameObject.Find("HelpUI"), new Vector3(-1.11f, 1.25f, 0f));
            UIObject("00_Image", help, 0f, 0f).AddComponent<MeshRenderer>();
            GameObject text = UIObject("01_Text", help, 0f, -1f);
            text.AddComponent<MeshRenderer>();
            text.AddComponent<TextMesh>().text = "ObstacleHelp";
        }

        static void BuildVehicle(GameObject go, string tag, float width, float length)
        {
            go.tag = tag;
            go.AddComponent<AudioSource>().clip = new AudioClip { name = "Engine" };
            go.audio.loop = true;
            go.AddComponent<MeshRenderer>().materials = new[] { new Material { name = "Paint" }, new Material { name = "Body" } };
            Box(go, new Vector3(width, 2f, length));
            go.AddComponent<CollidorSettings>();
            go.AddComponent<TrafficVehicle>();
        }

        // A cop truck and road blocks across the road, leaving one lane open, with the block's own crash camera rigs (the
        // second child's three cameras are cut to on a hit; AddObstacles switches a rig off by name as each block comes).
        static void BuildCopBlock(GameObject go, int open)
        {
            go.AddComponent<Animation>().AddClip(Clip("hit", 1f), "hit");
            go.AddComponent<ObstaclesRemove>();
            PoliceBlockPart("Cop_Truck", go, 0f);
            foreach (string rig in new[] { "ExplosionCameraPolishTruck", "ExplosionCameraPolishTruck1" })
            {
                GameObject cams = LevelObject(rig, go, new Vector3(0f, 3f, 10f));
                for (int i = 0; i < 3; i++)
                {
                    // ~(1 << 8) draws every layer except the play screen's.
                    LevelObject("Camera" + i, cams, new Vector3(i * 3f - 3f, 0f, 0f)).AddComponent<Camera>().cullingMask = ~(1 << GamePlayLayer);
                }
                // This switches the rig and all its cameras off, then turns only the rig back on.
                // Its three cameras stay off until each is switched on.
                cams.SetActiveRecursively(false);
                cams.active = true;
            }
            string[] sides = { "Roadblock_Left", "Roadblock_Middle", "Roadblock_Right" };
            float[] xs = { -4.3f, 4.3f, 8.6f };
            for (int i = 0; i < sides.Length; i++)
            {
                // open 1 leaves out Roadblock_Left, 2 leaves out the middle and 3 the right. The
                // cop truck at x 0 is always placed.
                if (i + 1 != open) PoliceBlockPart(sides[i], go, xs[i]);
            }
        }

        static GameObject PoliceBlockPart(string name, GameObject block, float x)
        {
            GameObject part = LevelObject(name, block, new Vector3(x, 0f, 0f));
            part.tag = "tagGameOverPolice";
            Box(part, new Vector3(3.5f, 2f, 3f));
            part.AddComponent<CollidorSettings>();
            // The particle object is built with its renderer off, so it shows only once enabled.
            LevelObject("PoliceTruck_Particle", part, Vector3.zero).AddComponent<MeshRenderer>().enabled = false;
            return part;
        }

        static void BuildWeapon(GameObject go, string tag)
        {
            go.tag = tag;
            go.AddComponent<Animation>().clip = Clip("Take 001", 1f);
            Box(go, new Vector3(4f, 1f, 2f));
            go.AddComponent<Chopper_Weapons>();
            go.AddComponent<ObstaclesRemove>();
        }

        // The crossing: gates with their street colliders, and a train of three cars that runs across the road along its
        // local x, from the side of the direction (-1 from the left, 1 from the right), to reach the road as the truck does.
        static void BuildCrossing(GameObject go, int from)
        {
            go.AddComponent<ObstaclesRemove>();
            foreach (string[] gate in new[] { new[] { "Crossing_front", "Crossing_front_streep", "tagCF", "-8" }, new[] { "Crossing_back", "Crossing_back_street", "tagCB", "8" } })
            {
                GameObject arm = LevelObject(gate[0], go, new Vector3(0f, 0f, float.Parse(gate[3])));
                arm.AddComponent<Animation>().clip = Clip("Take 001", 1f);
                GameObject street = LevelObject(gate[1], arm, Vector3.zero);
                street.tag = gate[2];
                // 16 wide, to span the road at each gate. The gates stand at z -8 and 8.
                Box(street, new Vector3(16f, 2f, 1f));
                street.AddComponent<CollidorSettings>();
            }
            // The train starts 110 units out on the side it comes from. When from is 1 it is
            // turned 180 degrees, so from either side its local +x points at the road.
            GameObject train = LevelObject("Train", go, new Vector3(from * 110f, 0f, 0f));
            train.transform.rotation = Quaternion.Euler(0f, from == 1 ? 180f : 0f, 0f);
            train.AddComponent<AudioSource>().clip = new AudioClip { name = "Train" };
            train.AddComponent<TrainMoving>();
            for (int i = 1; i <= 3; i++)
            {
                // Wagons trail the front along local -x, at 0, -20 and -40. Each is 18 long, so 2
                // is left between them.
                GameObject wagon = LevelObject("collider" + i, train, new Vector3(-20f * (i - 1), 1.5f, 0f));
                wagon.tag = "tagGameOverTrain";
                Box(wagon, new Vector3(18f, 3f, 4f));
                wagon.AddComponent<CollidorSettings>();
            }
        }

        static void Box(GameObject go, Vector3 size)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            // As triggers, these boxes raise trigger events on overlap and push no body back.
            box.isTrigger = true;
            box.size = size;
        }
    }
}
