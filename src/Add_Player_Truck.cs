/*
 * Sets the scene's sound flag from saved progress, then spawns the chosen player truck prefab at a
 * fixed start point and switches off some of its child objects.
 */
using UnityEngine;

public class Add_Player_Truck : MonoBehaviour {

    private GameObject goPlayerTruck;
    private Component goTemp;
    public static string strPlayerTruck;
    

	// Use this for initialization
	
	void Awake () {
		
		// Toggle scene sound
		if(PGS.PlayerProgress.IsSFX == true || PGS.PlayerProgress.IsMusic == true) {
			PlayerTruck.IsSound = true;
		}
		else {
			PlayerTruck.IsSound = false;
		}
		
		// Switch player truck
 		strPlayerTruck = "Player_Truck_" + PGS.PlayerProgress.TruckNumber.ToString().PadLeft(2,'0');
        goPlayerTruck =  Instantiate(Resources.Load("Prefabs/Player_Trucks/" + strPlayerTruck),new Vector3(2.3f,0,-20),Quaternion.identity) as GameObject;
        // The Find paths below, and other scripts here, locate the truck by this name.
        goPlayerTruck.name = "Player_Truck";
		
        GameObject.Find("Player_Truck/RigCar_wheel_back/skidmarks/skidmarks1").SetActiveRecursively(false);
        GameObject.Find("Player_Truck/RigCar_wheel_back/skidmarks").transform.GetChild(0).gameObject.active = true;
        GameObject.Find("Player_Truck/RigCar_body/Shield0/Shield").active = false;
    }
}
