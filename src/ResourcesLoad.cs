/*
 * Spawns the run's content around the main truck: road patches, traffic, obstacles, roadside
 * scenery, the chopper, coin packs and the distance sphere. Start schedules each spawner with
 * InvokeRepeating, while Update tops up road patches and the sphere whenever they are missing. New
 * content is placed at the truck's z minus an offset, so it appears further along negative z.
 * Awake picks per-level prefab name lists, and DifficultyChange later replaces the traffic and
 * chopper schedules and the obstacle list. Static counters such as NoOfRoadPatches are shared with
 * RemoveRoad, and every schedule is cancelled once the end animation plays.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;
public class ResourcesLoad : MonoBehaviour
{
    /// <summary>
    /// Lane indices read by the switch in AddTrafficeVehical; the x that each index maps to is set
    /// there.
    /// </summary>
    public const int TRACK_LEFT_OUTER = 0; 
    public const int		TRACK_LEFT_INNER = 1;
    public const int		TRACK_RIGHT_INNER = 2;
    public const int		TRACK_RIGHT_OUTER = 3;
    /// <summary>
    /// Live road patch count: AddRoad raises it, RemoveRoad lowers it, and Update adds patches
    /// while it is below three.
    /// </summary>
    public static int NoOfRoadPatches = 0;
    /// <summary>
    /// Index of the next strGoEnvObject entry; it is static, so it keeps its value across scene
    /// loads.
    /// </summary>
    public static int EnvObject = 0;
    /// <summary>
    /// Distance ahead of the truck in z at which AddSphere places the sphere; it also seeds
    /// SphereAdd.DistOfCar.
    /// </summary>
    static int sphereDistance = 5000;
    public static string CurrObstacle = string.Empty;
    public GameObject Road;
    /// <summary>
    /// AddSphere plays one of indices 0 to 3, so four clips are expected here.
    /// </summary>
    public AudioSource[] PoliceRadio;
    GameObject goObstacle;
    GameObject goChopper;
    GameObject goEnviornement;
    /// <summary>
    /// Offset along negative z for the next road patch; it grows by 1000 per patch.
    /// </summary>
    int addRoad = 0;
    int trafficZPosition;
    int currencyZPosi;
    int vehicleNum;
    int vehiclePosX;
    int totalEnvObject;
    int maxEnvObject;
    int rndObstaclesPos0, rndObstaclesPos1;
    /// <summary>
    /// Distance ahead of the truck at which scenery spawns; city branches use a quarter of it.
    /// </summary>
    int obstacleDist = 1300;
    int balloonCount = 0, obstacleNo;
    /// <summary>
    /// Side sign for AddBalloon, flipped before each use, so the first balloon goes to positive x.
    /// </summary>
    int balloonPosition = -1;
    int obstacleZPosition = 400;
    GameObject objBalloon;
    float vObstaclesXPos, vObstaclesXPos0, vObstaclesXPos1;
    float vVehicleXPos;
    Vector3 vLeftInnerVehicle;
    Ray rayLeftInnerVehicle;
    Quaternion rotVehicle;
    GameObject[] goEnvObject;
    string[] strGoEnvObject;
    string[] strGoTrafficVehicle;
    string[] strGoObstacles;

    string strTrafficVehicleName = string.Empty;
    System.Random rnd = new System.Random();
    int roadBlock3Side = -1;
    /// <summary>
    /// Which roadside the next scenery object uses; AddEnvObject flips it after each spawn.
    /// </summary>
    bool left = false;
    float currencyPosX;
    int currencyPack;
    GameObject policeRadioSound;
    int soundNo;
    /// <summary>
    /// Lane x positions available to coin packs.
    /// </summary>
    float[] coinXPos = new float[] { -6.5f, -2.3f, 2.3f, 6.5f };
    GameObject roadPatch;
    /// <summary>
    /// Drives the traffic lane cycle described in AddTrafficeVehical.
    /// </summary>
    int vehicleSeq = 0;
    GameObject go; int packLength;
    /// <summary>
    /// Picks the prefab name lists for the loaded level; each name is later appended to a Resources
    /// folder path. A level name that matches none of these leaves all three lists unset.
    /// </summary>
    void Awake()
    {
        if (Application.loadedLevelName == "mountain")
        {
            // Scenery is walked in list order, so a repeated name such as 3_Env_MountainHut
            // appears twice per cycle; maxEnvObject stores the length.
            strGoEnvObject = new string[] { "0_Env_Huts", "1_Env_Huts", "2_Env_Huts", "3_Env_MountainHut", "Env_HouseRamp", "Env_WareHouse", "Env_PlaneCrash", "B_Env_Horse", "3_Env_MountainHut", "0_CarCrash" };
            strGoTrafficVehicle = new string[] { "Vehicle_Car1", "Vehicle_Car3", "Vehicle_Car4", "Vehicle_Car2", "Vehicle_Car5", "Vehicle_Car6", "Vehicle_GarbageTruck" };
            strGoObstacles = new string[] { "0_BunchTyre", "0_Container", "0_Barrel", "1_CartoonBox", "1_RoadBlock" };
            maxEnvObject = strGoEnvObject.Length;
        }
        else if (Application.loadedLevelName == "dry")
        {
            strGoEnvObject = new string[] { "0_Env_Huts", "1_Env_Huts", "2_Env_Huts", "3_Env_MountainHut", "Env_Factory1", "Env_HouseRamp", "Env_WareHouse", "Env_PlaneCrash", "Env_WaterTankWindMild", "Env_Camels", "3_Env_MountainHut", "Env_Factory2", "0_CarCrash", "Env_Camels" };
            strGoTrafficVehicle = new string[] { "Vehicle_Car3", "Vehicle_Car4", "Vehicle_Car2", "Vehicle_Car5", "Vehicle_Car6", "Vehicle_GarbageTruck", "Vehicle_Car1", "Vehicle_OilTruck" };
            strGoObstacles = new string[] { "0_BunchTyre", "0_Container", "0_Oil_Barrel", "1_CartoonBox", "1_RoadBlock" };
            maxEnvObject = strGoEnvObject.Length;
        }
        else if (Application.loadedLevelName == "jungle")
        {
            strGoEnvObject = new string[] { "0_Env_Huts", "1_Env_Huts", "2_Env_Huts", "A_Env_Horse", "3_Env_MountainHut", "Env_HouseRamp", "Env_WareHouse", "A_Env_Horse", "Env_WoodLog", "Env_WaterTankWindMild" };
            strGoTrafficVehicle = new string[] { "Vehicle_Car1", "Vehicle_Car2", "Vehicle_Truck", "Vehicle_Car4", "Vehicle_OilTruck", "Vehicle_Car5", "Vehicle_WoodLogTruck", "Vehicle_Car6" };
            strGoObstacles = new string[] { "0_BunchTyre", "0_Container", "0_Barrel", "1_CartoonBox", "1_RoadBlock" };
            maxEnvObject = strGoEnvObject.Length;
        }
        else if (Application.loadedLevelName=="city" ||(Application.loadedLevelName=="night"))
        {
            strGoTrafficVehicle = new string[] {  "Vehicle_Car1", "Vehicle_Car2", "Vehicle_Truck", "Vehicle_Car6", "Vehicle_OilTruck", "Vehicle_Car5", "Vehicle_WoodLogTruck", "Vehicle_Car3"  };
            // Empty, so AddEnvObject spawns no scenery in these levels.
            strGoEnvObject = new string[] { };
            strGoObstacles = new string[] { "0_BunchTyre", "0_Oil_Barrel", "0_Container", "1_CartoonBox", "1_RoadBlock" };
            maxEnvObject = strGoEnvObject.Length;
        }
    }
    // Use this for initialization
    void  Start ()
	{
        // AddChopper flips EntrySide before using it, so starting at 1 puts the first chopper at x
        // = -5.
        Chopper.EntrySide = 1;
		// Reset here because the static count would otherwise carry over from a previous scene.
		NoOfRoadPatches = 0;
		goChopper = GameObject.Find ("GamePlayPrefeb/ChopperParent");
		InvokeRepeating ("AddTrafficeVehical", 2f, 4f);
		InvokeRepeating ("AddObstacles", 5f, 25f);
		InvokeRepeating ("AddEnvObject", 10f, 30f);
		InvokeRepeating ("AddChopper", 40f, 60f);
		InvokeRepeating ("AddCurrency", 10f, 3f);
		// Registers with NotificationCentre under the name of the DifficultyChange handler below.
		NotificationCentre.AddObserver (this, "DifficultyChange");
	}
	
	// Update is called once per frame
	void  Update ()
	{
        // Stops every spawner once the end animation plays; this repeats each frame for as long as
        // the flag stays set.
        if (PlayerTruck.IsEndAnimPlaying)
        {
            CancelInvoke("AddTrafficeVehical");
            CancelInvoke("AddObstacles");
            CancelInvoke("AddEnvObject");
            CancelInvoke("AddChopper");
            CancelInvoke("AddCurrency");
            CancelInvoke("AddMagnet");
        }
        // GS.MileStone holds the current sphere, and a new one is spawned as soon as it is gone.
        if (!GS.MileStone) {
			AddSphere ();
		}
		// Adds at most one patch per frame until three exist.
		if (NoOfRoadPatches < 3) {
			AddRoad ();
		}
	}
	
	/// <summary>
	/// Reschedules traffic and the chopper and swaps the obstacle list, taking the first matching
	/// difficulty range in each chain; a difficulty outside every range leaves that part unchanged.
	/// For example, difficulty 6 gives traffic every 1.5 s, a chopper every 45 s after a 10 s
	/// delay, and the nine-entry obstacle list.
	/// </summary>
	void  DifficultyChange ()
	{
		if (GameEngine.Between((float)GS.IDifficulty,1f,3f)) {
			// Cancelling first keeps only one AddTrafficeVehical schedule running.
			CancelInvoke ("AddTrafficeVehical");
			InvokeRepeating ("AddTrafficeVehical", 1f, 2.5f);
        }
		else if (GameEngine.Between((float)GS.IDifficulty, 4f, 5f)) {
			CancelInvoke ("AddTrafficeVehical");
			InvokeRepeating ("AddTrafficeVehical", 1f, 1f); 
		} else if (GameEngine.Between((float)GS.IDifficulty, 6f, 7f)) {
			CancelInvoke ("AddTrafficeVehical");
			InvokeRepeating ("AddTrafficeVehical", 1f, 1.5f); 
		} else if (GameEngine.Between((float)GS.IDifficulty,8f,10f)) {
			CancelInvoke ("AddTrafficeVehical");
			InvokeRepeating ("AddTrafficeVehical", 1f, 1f); 
		}
		if (GameEngine.Between ((float)GS.IDifficulty, 3f, 7f)) {
			CancelInvoke ("AddChopper");
			InvokeRepeating ("AddChopper", 10f, 45f); 
		} else if (GameEngine.Between ((float)GS.IDifficulty, 8f, 10f)) {
			CancelInvoke ("AddChopper");
			InvokeRepeating ("AddChopper", 10f, 30f); 
		}
		if (GameEngine.Between ((float)GS.IDifficulty, 1f, 4f)) {
			if (Application.loadedLevelName == "dry") {
				// AddObstacles picks a uniform random index, so a name listed twice, such as
				// CopTruckRoadBlock1 here, is picked twice as often.
				strGoObstacles = new string[] { "3_CopTruckRoadBlock1", "0_BunchTyre", "0_Container", "3_CopTruckRoadBlock3", "0_Oil_Barrel", "1_CartoonBox", "3_CopTruckRoadBlock1", "1_RoadBlock" };
			}
			else if (Application.loadedLevelName=="city" || Application.loadedLevelName=="night")
			{
				strGoObstacles = new string[] { "3_CopTruckRoadBlock3", "0_Oil_Barrel", "0_BunchTyre", "0_Container", "3_CopTruckRoadBlock1", "1_CartoonBox", "1_RoadBlock", "3_CopTruckRoadBlock1" };
			}
			else if (Application.loadedLevelName=="jungle")
			{
				strGoObstacles = new string[] { "3_CopTruckRoadBlock1", "0_BunchTyre", "0_Container", "3_CopTruckRoadBlock3", "0_Oil_Barrel", "1_CartoonBox", "1_RoadBlock", "3_CopTruckRoadBlock1" };
			}
			else
			{
				strGoObstacles = new string[] { "3_CopTruckRoadBlock1", "0_BunchTyre", "0_Container", "3_CopTruckRoadBlock3", "0_Barrel", "1_CartoonBox", "1_RoadBlock", "3_CopTruckRoadBlock1" };
			}
		}
		else if (GameEngine.Between ((float)GS.IDifficulty, 5f, 10f)) {
			if (Application.loadedLevelName == "dry") {
				strGoObstacles = new string[] { "3_CopTruckRoadBlock1", "0_BunchTyre", "3_CopTruckRoadBlock3", "0_Container", "3_CopTruckRoadBlock2", "0_Oil_Barrel", "3_CopTruckRoadBlock4", "1_CartoonBox", "1_RoadBlock" };
			}
			else if (Application.loadedLevelName=="city" || Application.loadedLevelName=="night")
			{
				strGoObstacles = new string[] { "3_CopTruckRoadBlock1", "0_Oil_Barrel", "0_BunchTyre", "3_CopTruckRoadBlock4", "0_Container", "3_CopTruckRoadBlock3", "1_CartoonBox", "3_CopTruckRoadBlock2", "1_RoadBlock" };
			}
			else if (Application.loadedLevelName=="jungle")
			{
				strGoObstacles = new string[] { "3_CopTruckRoadBlock4", "0_BunchTyre", "3_CopTruckRoadBlock2", "0_Container", "3_CopTruckRoadBlock3", "0_Oil_Barrel", "3_CopTruckRoadBlock1", "1_CartoonBox", "1_RoadBlock" };
			}
			else
			{
				strGoObstacles = new string[] { "3_CopTruckRoadBlock4", "0_BunchTyre", "3_CopTruckRoadBlock2", "0_Container", "3_CopTruckRoadBlock3", "0_Barrel", "3_CopTruckRoadBlock1", "1_CartoonBox", "1_RoadBlock" };
			}
		}
		// Cleared once the schedules and the list have been updated.
		PlayerTruck.IsDiffChanged = false;
	}
	
	/// <summary>
	/// Places patches at z = 0, -1000, -2000 and so on; addRoad only ever grows, so replacement
	/// patches continue the sequence.
	/// </summary>
	void  AddRoad ()
	{
		Vector3 RoadPos = new Vector3 (0, 0, -addRoad);
		roadPatch = Instantiate (Road, RoadPos, Quaternion.Euler (0, 0f, 0f)) as GameObject;
		// Activates the copy, which otherwise takes the template's active state.
		roadPatch.SetActive(true);
		addRoad += 1000;
		NoOfRoadPatches++;
	}
	
	/// <summary>
	/// Spawns the sphere at truck z minus 5000 and stores it in GS.MileStone, so Update stops
	/// spawning until it is destroyed; then plays one random police radio clip with the player's
	/// SFX settings.
	/// </summary>
	void  AddSphere ()
	{
		GS.MileStone = Instantiate (Resources.Load ("Prefabs/Setup/Sphere"), new Vector3 (0, 0, (GS.MainTruck.transform.position.z - sphereDistance)), Quaternion.identity) as GameObject;
		SphereAdd.DistOfCar = sphereDistance;
		soundNo=UnityEngine.Random.Range(0,4);
		// Mute and volume are set on every clip, not only on the one that plays.
		for(int i=0;i<PoliceRadio.Length;i++){
			if (PlayerTruck.IsSound) {
                PoliceRadio[i].mute = !PGS.PlayerProgress.IsSFX;
            } else {
                PoliceRadio[i].mute = true;
            }
            PoliceRadio[i].volume = PGS.PlayerProgress.SFXVolume;
			
		}
		GS.PlaySound(PoliceRadio[soundNo]);
	}
	
	/// <summary>
	/// Runs only while PlayerTruck.IsTrainChopper is set and moves the existing ChopperParent
	/// instead of spawning one. EntrySide alternates between 1 and -1, so the chopper enters at x =
	/// ±5, at truck z + 20.
	/// </summary>
	void  AddChopper ()
	{
        if(PlayerTruck.IsTrainChopper)
        {
            MyDebug.Log("Chooper Comming");
            Chopper.EntrySide *= -1;
        if (Application.loadedLevelName == "city" || Application.loadedLevelName == "night")
        {
            goChopper.transform.position = new Vector3(Chopper.EntrySide * 5, 10, GS.MainTruck.transform.position.z + 20);
            goChopper.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            // Integer Random.Range excludes the upper bound, so the height is 5 to 9.
            goChopper.transform.position = new Vector3(Chopper.EntrySide * 5, UnityEngine.Random.Range(5, 10), GS.MainTruck.transform.position.z + 20);
            goChopper.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        StartCoroutine(Chopper.ChopperAnimation());
        }
    }
	
	/// <summary>
	/// Takes one strGoEnvObject entry per call in order, alternating between a negative-x side and
	/// a positive-x side through left. When the index reaches the list length, that call spawns
	/// nothing and resets the index to 0.
	/// </summary>
	void  AddEnvObject ()
	{
		if (EnvObject <= maxEnvObject) {
			if (left==false && EnvObject < strGoEnvObject.Length) {
				// Camels and horses get their own y heights; other prefabs sit at y = 0.
				if (strGoEnvObject [EnvObject] == "Env_Camels") {
					goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40, -30), 7.6f, GS.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
                } else if (strGoEnvObject[EnvObject] == "A_Env_Horse")
                {
                    goEnviornement = Instantiate(Resources.Load("Prefabs/Environment/" + strGoEnvObject[EnvObject]), new Vector3(UnityEngine.Random.Range(-40, -30), 2.5f, GS.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler(0, UnityEngine.Random.Range(0, -20), 0)) as GameObject;
                }
                else if (strGoEnvObject[EnvObject] == "B_Env_Horse")
                {
                    goEnviornement = Instantiate(Resources.Load("Prefabs/Environment/" + strGoEnvObject[EnvObject]), new Vector3(UnityEngine.Random.Range(-40, -30), 2f, GS.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler(0, UnityEngine.Random.Range(0, -20), 0)) as GameObject;
                }
                else if (Application.loadedLevelName=="city" || (Application.loadedLevelName=="night")) {
                    goEnviornement = Instantiate(Resources.Load("Prefabs/Environment/" + strGoEnvObject[EnvObject]), new Vector3(UnityEngine.Random.Range(-12, -15), 0, GS.MainTruck.transform.position.z - (obstacleDist / 4)), Quaternion.Euler(0, UnityEngine.Random.Range(0, -20), 0)) as GameObject;
                } else
                { 
						goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40,-60), 0, GS.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
				}
				// Flip the side and advance the index for the next call.
				left=true;
				EnvObject++;	
				// Every scenery copy is given this same name.
				goEnviornement.name="_0EnvObjects";
			} else if (left==true && EnvObject < strGoEnvObject.Length) {
				if (strGoEnvObject [EnvObject] == "Env_Camels") {
					goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40, -30), 7.6f, GS.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
				} else if (strGoEnvObject [EnvObject] == "A_Env_Horse") {
					goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40, -30), 2.8f, GS.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
				} else if (strGoEnvObject [EnvObject] == "B_Env_Horse") {
					goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (-40, -30), 2f, GS.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (0, -20), 0)) as GameObject;
				} else if (Application.loadedLevelName=="city") {
					goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (12, 15), 0, GS.MainTruck.transform.position.z - (obstacleDist / 4)), Quaternion.Euler (0, UnityEngine.Random.Range (180, 190), 0)) as GameObject;
				} else {
						goEnviornement = Instantiate (Resources.Load ("Prefabs/Environment/" + strGoEnvObject [EnvObject]), new Vector3 (UnityEngine.Random.Range (80, 90), 0, GS.MainTruck.transform.position.z - obstacleDist), Quaternion.Euler (0, UnityEngine.Random.Range (180, 190), 0)) as GameObject;
				}
				goEnviornement.name="_0EnvObjects";
				left=false;
				EnvObject++;
			} else {
				EnvObject = 0;
			}
			// The move below only happens while a train crossing is active.
			if (!AddTrainCorssing.TrainCrossing) {
				return;
			}
	    	if (Application.loadedLevelName == "mountain" || Application.loadedLevelName == "dry") {
			    // goEnviornement keeps the last spawned object, so a call that spawned nothing
			    // checks the previous object again.
			    if (!goEnviornement) {
				    return;
                }
                // Objects within 50 of the crossing move to crossing z - 150; with the crossing at
                // -3000, an object at -3020 moves to -3150.
                if (goEnviornement.transform.position.z > GameObject.Find("TrainCrossing").transform.position.z - 50) {
                    if (goEnviornement.transform.position.z < GameObject.Find("TrainCrossing").transform.position.z + 50) {
                        Vector3 temp = new Vector3();
				        temp = goEnviornement.transform.position;
                        temp.z = (GameObject.Find("TrainCrossing").transform.position.z - 150);
				        goEnviornement.transform.position = temp;
					}
				}
			}
			totalEnvObject++;
		} else {
			// StartCoroutine returns at once, so the resets below run in the same call without
			// waiting.
			StartCoroutine (WaitForTime (0.5f));
			totalEnvObject = 0;
			EnvObject = 0;
		} 
    }
	
	/// <summary>
	/// Spawns one traffic vehicle 500 to 799 ahead of the truck, using the truck's z minus
	/// rnd.Next(500, 800), in a lane taken from the vehicleSeq cycle.
	/// </summary>
	void  AddTrafficeVehical ()
	{
		int rndVehicle = rnd.Next (0, strGoTrafficVehicle.Length);
		// vehicleSeq feeds vehiclePosX for 0 to 3; at 4 it resets without updating vehiclePosX, so
		// lanes run 0, 1, 2, 3, 3, 0, 1 and so on.
		if (vehicleSeq <= 3) {
			vehiclePosX = vehicleSeq;
			vehicleSeq++;
		} else {
			vehicleSeq = 0;
		}
        // Jump-help mode spawns a fixed car 200 to 249 ahead and sets vehicleSeq to 2, so the next
        // call uses lane 2.
        if (PGS.PlayerProgress.IsJumpHelp) {
            trafficZPosition = Mathf.FloorToInt(GS.MainTruck.transform.position.z - (rnd.Next(200, 250)));
            strTrafficVehicleName = "Vehicle_Car1";
            vehicleSeq = 2;
        }
		else
		{
			trafficZPosition = Mathf.FloorToInt(GS.MainTruck.transform.position.z - (rnd.Next(500, 800)));
			strTrafficVehicleName = strGoTrafficVehicle[rndVehicle];
		}
		switch (vehiclePosX) {
		case TRACK_LEFT_OUTER:
			vVehicleXPos = 2.3f;
			break;
		case TRACK_LEFT_INNER:
			vVehicleXPos = 6.6f;
			break;
		case TRACK_RIGHT_INNER:
			vVehicleXPos = -2.3f;
			break;
		case TRACK_RIGHT_OUTER:
			vVehicleXPos = -6.6f;
			break;
		}
		Vector3 vehiclePos = new Vector3 (vVehicleXPos, 0.2f, trafficZPosition);
		// Vehicles in the negative-x lanes are turned 180 degrees.
		if (vVehicleXPos == -2.3f || vVehicleXPos == -6.6f) {
			rotVehicle = Quaternion.Euler (new Vector3 (0, 180f, 0));
		} else {
			rotVehicle = Quaternion.identity;
		}
		Instantiate (Resources.Load ("Prefabs/TrafficVehicle/" + strTrafficVehicleName), vehiclePos, rotVehicle);
		vehicleNum++;
	}
	
	IEnumerator  WaitForTime (float time)
	{
		yield return new WaitForSeconds (time);
	}
	
	/// <summary>
	/// Spawns one obstacle 1000 to 1099 ahead of the truck. The name's prefix picks the x: "0_"
	/// gives the outer lanes ±6.6, "1_" any of the four lanes, "2_" ±3, and names starting with "3"
	/// get -2 unless the RoadBlock3 alternation below overrides it.
	/// </summary>
	void  AddObstacles ()
	{
		obstacleZPosition = Mathf.FloorToInt (GS.MainTruck.transform.position.z - (rnd.Next (1000, 1100)));
        GS.ShuffleArray(strGoObstacles);
        // Obstacle-help mode always spawns the tyre stack, and the check below puts it at x = 6.6.
        if (PGS.PlayerProgress.IsObstacleHelp)
        {
            
            CurrObstacle = "0_BunchTyre";
        }
		else
		{
			// Integer Random.Range excludes the maximum, so every index can be chosen.
			obstacleNo = Random.Range(0,strGoObstacles.Length);
			CurrObstacle = strGoObstacles[obstacleNo];
		}
		if (CurrObstacle.StartsWith ("0_")) {
			rndObstaclesPos0 = Random.Range (0, 2);
			switch (rndObstaclesPos0) {
			case 0:
					vObstaclesXPos = 6.6f;
				break;
			case 1:
					vObstaclesXPos = -6.6f;
				break;
			}
		} else if (CurrObstacle.StartsWith ("1_")) {
			rndObstaclesPos1 = Random.Range (0, 4);
			switch (rndObstaclesPos1) {
			case 0:
					vObstaclesXPos = 2.3f;
				break;
			case 1:
					vObstaclesXPos = 6.6f;
				break;
			case 2:
					vObstaclesXPos = -2.3f;
				break;
			case 3:
					vObstaclesXPos = -6.6f;
				break;
			}
		} else if (CurrObstacle.StartsWith ("2_")) {
			rndObstaclesPos1 = Random.Range (0, 2);
			switch (rndObstaclesPos1) {
			case 0:
					vObstaclesXPos = 3;
				break;
			case 1:
					vObstaclesXPos = -3;
				break;
			}
		} else if (CurrObstacle.StartsWith ("3")) {
			vObstaclesXPos = -2f;
		}
		// roadBlock3Side starts at -1, so RoadBlock3 goes to 2.3 first and then alternates with -2.3.
		if (CurrObstacle == "3_CopTruckRoadBlock3") {
			roadBlock3Side = roadBlock3Side * -1;
			if (roadBlock3Side == 1) {
				vObstaclesXPos = 2.3f;
			} else if (roadBlock3Side == -1) {
					vObstaclesXPos = -2.3f;
			}
		}
        if (PGS.PlayerProgress.IsObstacleHelp)
        {
            vObstaclesXPos = 6.6f;
        }
		// For cop-truck blocks, two explosion camera objects are found by name and deactivated.
		if (CurrObstacle.StartsWith ("3")) {
			goObstacle = Instantiate (Resources.Load ("Prefabs/Obstacles/" + CurrObstacle), new Vector3 (vObstaclesXPos, 0f, obstacleZPosition), Quaternion.identity) as GameObject;
			GameObject.Find ("ExplosionCameraPolishTruck").SetActiveRecursively (false);
			GameObject.Find ("ExplosionCameraPolishTruck1").SetActiveRecursively (false);
		} else {
			goObstacle = Instantiate (Resources.Load ("Prefabs/Obstacles/" + CurrObstacle), new Vector3 (vObstaclesXPos, 0f, obstacleZPosition), Quaternion.identity) as GameObject;
		}
		// AddCurrency finds obstacles by this name to keep coin packs clear of them.
		goObstacle.name="_Obstacles";
		if (Application.loadedLevelName == "mountain" || Application.loadedLevelName == "dry") {
            if (!AddTrainCorssing.TrainCrossing) {
                return;
            }
            // Unlike scenery, obstacles are moved off the crossing only while IsTrainChopper is
            // set.
            if (PlayerTruck.IsTrainChopper) {
                if (goObstacle.transform.position.z > GameObject.Find("TrainCrossing").transform.position.z - 50) {
                    if (goObstacle.transform.position.z < GameObject.Find("TrainCrossing").transform.position.z + 50) {
                        Vector3 temp = new Vector3();
                        temp = goObstacle.transform.position;
                        temp.z = (GameObject.Find("TrainCrossing").transform.position.z - 150);
                        goObstacle.transform.position = temp;
                    }
                }
            }
		}
	}

	/// <summary>
	/// Alternates balloons between x = ±153, or ±10 in city and night, each placed 2028 further
	/// along negative z than the last, with one of the textures Balloon_01 to Balloon_03.
	/// </summary>
	void AddBalloon()
	{
		balloonPosition = balloonPosition * -1;
		if(Application.loadedLevelName!="city" &&	Application.loadedLevelName!="night")
		{
			objBalloon =Instantiate (Resources.Load ("Prefabs/Environment/Env_Balloon"),new Vector3(balloonPosition*153,36,((balloonCount*-2028))),Quaternion.Euler(0,balloonPosition*-7,balloonPosition*3))as GameObject;
		}
		else
		{
			objBalloon =Instantiate (Resources.Load ("Prefabs/Environment/Env_Balloon"),new Vector3(balloonPosition*10,36,((balloonCount*-2028))),Quaternion.identity)as GameObject;
		}
		objBalloon.name="Env_Balloon";
		objBalloon.renderer.material.mainTexture=Resources.Load ("Props/Balloon/Balloon_0"+UnityEngine.Random.Range(1,4))as Texture;
		balloonCount++;
	}
	
	IEnumerator  Wait ()
	{
		yield return new WaitForSeconds (1f);
	}
	
	/// <summary>
	/// Places a coin pack 500 ahead of the truck in a random lane, unless it would land within the
	/// pack's clear zone around an obstacle or the train crossing.
	/// </summary>
	void  AddCurrency ()
	{

		currencyZPosi = Mathf.FloorToInt (GS.MainTruck.transform.position.z - 500);
		currencyPack = Random.Range (0, 4);
		// The float field briefly holds the random index, then the lane x it selects.
		currencyPosX = Random.Range (0, coinXPos.Length);
		currencyPosX = coinXPos [Mathf.FloorToInt (currencyPosX)];
		// Longer packs need a wider clear zone: 24, 48, 72 or 108 units on either side.
		if (currencyPack == 0) {
			packLength = 24;
		} else if (currencyPack == 1) {
			packLength = 48;
		} else if (currencyPack == 2) {
			packLength = 72;
		} else if (currencyPack == 3) {
			packLength = 108;
		}
		// GameObject.Find returns a single "_Obstacles" object, so only that one is checked. For
		// example, an obstacle at -1500 with pack 1 (48) covers -1548 to -1452, so a coin z of
		// -1520 spawns nothing.
		go = GameObject.Find ("_Obstacles");
		if (go) {
			if (GameEngine.Between ((float)currencyZPosi, go.transform.position.z - packLength, go.transform.position.z + packLength))
				return;
		}
		go = GameObject.Find ("TrainCrossing");
		
		if (go) {
			if (GameEngine.Between ((float)currencyZPosi, go.transform.position.z - packLength, go.transform.position.z + packLength))
				return;
		}
		Vector3 currencyPos = new Vector3 (currencyPosX, 0, currencyZPosi);
		// PadLeft turns pack 2 into DollorPack02.
		Instantiate (Resources.Load ("Prefabs/Dollor/DollorPack" + currencyPack.ToString ().PadLeft (2, '0')), currencyPos, Quaternion.Euler (0, 0, 0));
	}
}
