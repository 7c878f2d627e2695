/*
 * Places the camera on each unpaused frame at the truck's x, a fixed height and a fixed z offset,
 * with an optional random jitter on x and z. It then takes its yaw from the Looker object while
 * keeping its own pitch and roll.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

//***** Handles camera postion, shaking
public class SmoothFollow : MonoBehaviour {

    public GameObject Looker;
   
    public Vector3 CamRotation = new Vector3(16,180,0);
    public Vector3 CamDistance = new Vector3(0,5.96f,15f);
    
    private Vector3 camPos;
    private Vector3 camRot;
	private float shakeValue = 0.025f;
	public static Transform FollowObject = null;
	
	public bool IsShake;
	
	public static GameObject Chopper;
	public static bool IsChopper;
	
	// Use this for initialization
	void Start () {
		
	// Follow Player Truck
      FollowObject = GameObject.Find("Player_Truck").transform;
	
	// Set Camera rotation
        transform.localRotation = Quaternion.Euler(CamRotation);
		
		if(Application.loadedLevelName == "night") {
			shakeValue = 0.025f;
		}
		else {
			// Shake jitters the camera by up to ±0.075 units in daytime levels and ±0.025 on the
			// night level.
			shakeValue = 0.075f;
		}
    }
	
	// Update is called once per frame
	void Update () {
		
		if(GameEngine.IsPaused == true) {
			return;
		}
		
		
		// 3. Camera follows player - Z axis
        camPos = transform.position;
        	camPos.x = FollowObject.position.x;
        
			camPos.y = CamDistance.y;
       
			camPos.z = FollowObject.position.z + CamDistance.z;
        
        if(IsShake == true) {
            camPos.x += Random.Range(-shakeValue,shakeValue);
            camPos.z += Random.Range(-shakeValue,shakeValue);
        }
		
        transform.position = camPos;
        
		// 2. Camera look at trucks
        camRot = Looker.transform.localEulerAngles;
		// The yaw moves half as far as the Looker's and is mirrored around CamRotation.y. With
		// CamRotation.y at 180 and a Looker yaw of 170, camRot.y = 180 + (180-170)/2 = 185.
		camRot.y = CamRotation.y + (CamRotation.y - camRot.y)/2;
        
		camRot.x = transform.localEulerAngles.x;
		camRot.z = transform.localEulerAngles.z;
        
			transform.localEulerAngles = camRot;
	}
}
