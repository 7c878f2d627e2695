using UnityEngine;

/// <summary>
/// Keeps one train crossing alive at a time, spawning the next once the current one is gone and
/// PlayerTruck.IsTrainChopper is set.
/// </summary>
public class AddTrainCorssing : MonoBehaviour {

	private bool blnIsTrainCrossing;
	private int iAddTrainDistance = 2500;
	
	public static GameObject TrainCrossing;
	int trainDirection=-1;
	public float tempDist;
	void Start () {
		 blnIsTrainCrossing = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		// This is helper object for indicating train is arrving in player truck path or not.

		TrainCrossing = GameObject.Find("TrainCrossing");
		
		// Find returns null once the crossing is destroyed, which re-arms spawning of the next
		// one.
		if(!TrainCrossing) {
		
		 blnIsTrainCrossing = false;
		}
		
		if(blnIsTrainCrossing == false && PlayerTruck.IsTrainChopper == true) {
			// trainDirection alternates the prefabs so successive crossings run in opposite directions.
			if(trainDirection == -1)
			{// U Turn Train -Left to right

            // Spawned 2500 units behind the truck's z, so the truck meets it later in its run.
            TrainCrossing = Instantiate(Resources.Load("Prefabs/Obstacles/TrainCrossing"),new Vector3(0,0,GS.MainTruck.transform.position.z - iAddTrainDistance),Quaternion.Euler(0,0,0)) as GameObject;
			PlayerTruck.IsTrainActive = true;
		    PlayerTruck.IsHitTrain = false;
			// Renamed so the Find above and the name checks in other scripts match the clone, not
			// "(Clone)".
			TrainCrossing.name = "TrainCrossing";
			blnIsTrainCrossing = true;
				// tempDist records the spawn z; assigning it here keeps it current for each new
				// crossing.
				tempDist = TrainCrossing.transform.position.z;
				trainDirection=1;
			}
			else if(trainDirection == 1) 
			{
				// U Turn Train -Right to Left
				
				TrainCrossing = Instantiate(Resources.Load("Prefabs/Obstacles/TrainCrossing2"),new Vector3(0,0,GS.MainTruck.transform.position.z - iAddTrainDistance),Quaternion.Euler(0,0,0)) as GameObject;
				PlayerTruck.IsTrainActive = true;
				PlayerTruck.IsHitTrain = false;
				TrainCrossing.name = "TrainCrossing";
				blnIsTrainCrossing = true;
				tempDist = TrainCrossing.transform.position.z;
				trainDirection=-1;
			}
		}
	}
}
