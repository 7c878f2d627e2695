/*
 * Turns an obstacle's colliders on only while the player truck is near a reference object, and off
 * again once the truck has passed it. Start picks that reference by this object's name: the train
 * crossing, the obstacle group, or itself. Update compares z distances each frame. On the object
 * named _Obstacles it also shows a one-time obstacle help panel: it positions the panel relative
 * to the truck, fades it in, pauses the game, and closes it through CloseObstacleHelp after
 * GameEngine.Wait(5) or on the CloseObstacleHelp notification.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;

public class CollidorSettings : MonoBehaviour {

	private Collider[] childCollidors;
	private Transform objTrans;
	private float zDistance;
	
	private float helpX;
	
	private bool isCollidorEnabled;
	private int colDistance  = 50;
	
	private static GameObject helpObstecle;
	private static GameObject helpObstecleImage;
	private static GameObject helpObstecleText;
	
	// Use this for initialization
	
#region INIT
	
	void Awake() {
		
		// Register for Notification:
		NotificationCentre.AddObserver(this,"CloseObstacleHelp");
		
	}
	
	void Start () {
		
		// The help objects are static and are cached only by the _Obstacles instance while help is
		// still pending, which is the same condition Update checks before using them.
		if(PGS.PlayerProgress.IsObstacleHelp == true && gameObject.name == "_Obstacles") {
			helpObstecle = GameObject.Find("11_ObsteclesHelp");
			helpObstecleImage = helpObstecle.transform.FindChild("00_Image").gameObject;
			
			helpObstecleText = helpObstecle.transform.FindChild ("01_Text").gameObject;
			
			helpObstecle.SetActiveRecursively(false);
		}
		
		switch (gameObject.name) {
			
			case "collider1": 
			case "collider2": 
			case "collider3": 
			case "Crossing_front_streep":
			case "Crossing_back_street":
			case "GameOverCollider1":
			case "GameOverCollider2":
			
				// Train-crossing parts measure distance from the crossing root and switch their
				// colliders on earlier, at 250 units instead of the default 50; a TrainCrossing
				// object must exist at Start.
				objTrans = GameObject.Find("TrainCrossing").transform ;
				colDistance = 250; 
			break;
			
			case "Roadblock_Left":
			case "Roadblock_Middle":
			case "Roadblock_Right":
			case "Cop_Truck":
				objTrans = GameObject.Find("_Obstacles").transform;
			break;
			
			default : objTrans = gameObject.transform;
			break;
		}

		// Only colliders on this GameObject itself are collected; colliders on its children are
		// not included.
		childCollidors = gameObject.GetComponents< Collider >();
		// Colliders start disabled, so isCollidorEnabled starts false too.
		CollidorTogolle( false );
	}
#endregion	
	
	
	// switch Collidator
	void CollidorTogolle(bool option) {
		
		foreach (Collider childCollidor in childCollidors) {
			childCollidor.enabled = option;
		}
		isCollidorEnabled=option;
		
	}
	
	// Update is called once per frame
	void Update () {

		// This is the distance ahead of the truck along z, taken on absolute values. With the
		// truck at z=-100 and the object at z=-400 it is 300, and it goes below zero once the
		// truck passes.
		zDistance =  Mathf.Abs (objTrans.position.z) - Mathf.Abs (GS.MainTruck.transform.position.z);
		
		if(PGS.PlayerProgress.IsObstacleHelp == true && zDistance <= 30f && gameObject.name == "_Obstacles" && PlayerTruck.IsObstacleHelpStarts == false) {
			// The flag is cleared at once so the help shows a single time; the coroutine saves it
			// with the player preferences.
			PGS.PlayerProgress.IsObstacleHelp = false;
			
			helpObstecle.SetActiveRecursively(true);
			
			float truckX = GS.MainTruck.transform.position.x;
			helpX = transform.position.x - truckX;
			helpX = 6.5f - truckX;
			if(Application.loadedLevelName == "night") {
				helpObstecle.transform.localPosition = new Vector3(0.045f,1.72f,0);
				helpObstecle.transform.localScale = new Vector3(0.9f,0.9f,1);
				// The night level uses a different scale and base. With the truck at x=0, helpX
				// 6.5 becomes 6.5/13*3.045 = 1.5225, so the panel x is 0.045-1.5225 = -1.4775.
				helpX = (( helpX / (13))) * 3.045f;
				helpX = 0.045f  - helpX ;
				
			}
			else {
				helpObstecle.transform.localPosition = new Vector3(-1.11f,1.25f,0);
				helpObstecle.transform.localScale = new Vector3(1,1,1);
				// With the truck at x=0, helpX 6.5 becomes 6.5/13*1.51 = 0.755, so the panel x is
				// -1.11-0.755 = -1.865.
				helpX = (( helpX / (13))) * 1.51f;
				helpX = -1.11f  - helpX ;
			}
			
			StartCoroutine(Wait4ObstacleHelp());
		}
		
		// Enable colliders once near
		if(zDistance <= colDistance && isCollidorEnabled == false) {
					 
			// The colliders stay on from colDistance ahead until 20 units past. The
			// isCollidorEnabled check keeps them from being toggled again every frame.
			CollidorTogolle( true );
		}
		
		// Disable colliders once crossed
		if(zDistance <= -20f && isCollidorEnabled == true ) {
			CollidorTogolle( false );
		}
		
	}
	
	IEnumerator Wait4ObstacleHelp() {
		
		helpObstecle.transform.localPosition = new Vector3(helpX , helpObstecle.transform.localPosition.y,helpObstecle.transform.localPosition.z);
		
		helpObstecleImage.SetActiveRecursively(true);
		iTween.FadeFrom(helpObstecleImage,iTween.Hash("name","help","amount",0,"time",1f,"ignoreTimeScale",true));
		
		
		// Both fades set ignoreTimeScale, so they keep animating through the pause requested just
		// after.
		iTween.FadeFrom(helpObstecleText,iTween.Hash("name","help","amount",0,"time",1f,"ignoreTimeScale",true));
		
		PlayerTruck.IsObstacleHelpStarts = true;
		GameEngine.PauseGame(false,true);
		
		
		PGS.SavePlayerPreferences();
		
		yield return StartCoroutine(GameEngine.Wait(5));
		CloseObstacleHelp();
	}
	
	/// <summary>
	/// This runs either at the end of the coroutine or on the CloseObstacleHelp notification
	/// registered in Awake. It clears the help-in-progress flag, sets IsObstacleTap, resumes the
	/// game and hides the panel.
	/// </summary>
	void CloseObstacleHelp() {
		
		MyDebug.Log ("Obstacle Help Closed");
		PlayerTruck.IsObstacleHelpStarts = false;
		PlayerTruck.IsObstacleTap = true;
		
		iTween.FadeTo(helpObstecleImage,iTween.Hash("name","help","amount",0,"time",1f,"ignoreTimeScale",true));
		iTween.FadeTo(helpObstecleText,iTween.Hash("name","help","amount",0,"time",1f,"ignoreTimeScale",true));
		
		GameEngine.UnPauseGame();
		helpObstecle.SetActiveRecursively(false);
	}
}
