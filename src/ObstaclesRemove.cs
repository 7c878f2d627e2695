/*
 * Destroys an obstacle once the player truck has moved RemoveDistance units past it along z, and
 * at that moment credits the mission counters. A spike-tagged object counts as avoided, and a
 * train-named object as jumped, unless the matching PlayerTruck hit flag is set. Reaching a
 * threshold marks that mission and the lower ones done and spawns a mission pop-up. The hit and
 * active flags are then reset for the next obstacle.
 */
using UnityEngine;

public class ObstaclesRemove : MonoBehaviour {

    public int RemoveDistance = 50;

	// Update is called once per frame
	void Update () {
	 // Travel runs toward negative z, so with the truck at z=-300 and RemoveDistance 50, obstacles
	 // at z=-250 or greater are removed.
	 if(transform.position.z >= GS.MainTruck.transform.position.z + RemoveDistance ) {
		if(gameObject.tag.ToLower().Contains("spike")) {
			if(PlayerTruck.IsSpikeHit == false) {
				PGS.PlayerProgress.A_SpikesAvoided ++ ;
				
				
				// Spikes Missions
				if(PGS.PlayerProgress.A_SpikesAvoided >= 20 && PGS.PlayerProgress.A_20Spikes == false) {
					PGS.PlayerProgress.A_5Spikes = true;
					PGS.PlayerProgress.A_10Spikes = true;
					PGS.PlayerProgress.A_20Spikes = true;
					GameObject missionPopUp = (GameObject) Instantiate(Resources.Load("Prefabs/MissionPopUp"));
					missionPopUp.GetComponent<MissionPopUp>().SetDetails(PGS.Mission3IconsStatic[2],"Avoid 20 spike strips.");
				}
				else if(PGS.PlayerProgress.A_SpikesAvoided >= 10 && PGS.PlayerProgress.A_10Spikes == false) {
					PGS.PlayerProgress.A_5Spikes = true;
					PGS.PlayerProgress.A_10Spikes = true;
					GameObject missionPopUp = (GameObject) Instantiate(Resources.Load("Prefabs/MissionPopUp"));
					missionPopUp.GetComponent<MissionPopUp>().SetDetails(PGS.Mission2IconsStatic[2],"Avoid 10 spike strips.");
				}
				else if(PGS.PlayerProgress.A_SpikesAvoided >= 5 && PGS.PlayerProgress.A_5Spikes == false) {
					PGS.PlayerProgress.A_5Spikes = true;
					GameObject missionPopUp = (GameObject) Instantiate(Resources.Load("Prefabs/MissionPopUp"));
					missionPopUp.GetComponent<MissionPopUp>().SetDetails(PGS.Mission1IconsStatic[2],"Avoid 5 spike strips.");
				}
				
			}
		
			PlayerTruck.IsSpikeHit = false;
			PlayerTruck.IsSpikeActive = false;
		}
		
		
		// Train Missions
		if(gameObject.name.ToLower().Contains("train")) {
			if(PlayerTruck.IsHitTrain == false) {
				PGS.PlayerProgress.A_TrainsJumped ++;
				
				if(PGS.PlayerProgress.A_TrainsJumped >= 25 && PGS.PlayerProgress.A_25Trains == false) {
					PGS.PlayerProgress.A_10Trains = true;
					PGS.PlayerProgress.A_15Trains = true;
					PGS.PlayerProgress.A_25Trains = true;
					GameObject missionPopUp = (GameObject) Instantiate(Resources.Load("Prefabs/MissionPopUp"));
					missionPopUp.GetComponent<MissionPopUp>().SetDetails(PGS.Mission3IconsStatic[1],"Jump over 25 trains.");
				}
				else if(PGS.PlayerProgress.A_TrainsJumped >= 15 && PGS.PlayerProgress.A_15Trains == false) {
					PGS.PlayerProgress.A_10Trains = true;
					PGS.PlayerProgress.A_15Trains = true;
					GameObject missionPopUp = (GameObject) Instantiate(Resources.Load("Prefabs/MissionPopUp"));
					missionPopUp.GetComponent<MissionPopUp>().SetDetails(PGS.Mission2IconsStatic[1],"Jump over 15 trains.");
				}
				else if(PGS.PlayerProgress.A_TrainsJumped >= 10 && PGS.PlayerProgress.A_10Trains == false) {
					PGS.PlayerProgress.A_10Trains = true;
					GameObject missionPopUp = (GameObject) Instantiate(Resources.Load("Prefabs/MissionPopUp"));
					missionPopUp.GetComponent<MissionPopUp>().SetDetails(PGS.Mission1IconsStatic[1],"Jump over 10 trains.");
				}
			}
		
			PlayerTruck.IsHitTrain = false;
			PlayerTruck.IsTrainActive = false;
		}
		
		// Destroy takes effect at the end of the frame, so gameObject.name can still be read
		// below.
		Destroy(gameObject);
		
		if(gameObject.name == "_Obstacles") {
			NotificationCentre.PostNotification(this,"ObstacleRemove");
		}
		if(gameObject.name == "TrainCrossing") {
		  // This also destroys the crossing object that AddTrainCorssing keeps in its static
		  // field.
		  Destroy(AddTrainCorssing.TrainCrossing);
		}
	 }
	}
}
