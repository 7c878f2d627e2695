/*
 * Keeps this object at a fixed height and a fixed z offset from the player truck, leaving its x
 * unchanged, and turns it to face the truck on every unpaused frame.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class LookTo : MonoBehaviour {

    public GameObject FollowObject;
    public Vector3 CamRotation = new Vector3(16,180,0);
    
		public Vector3 CamDistance = new Vector3 (0, 5.96f, 15f);
    private Vector3 camPos;
    private Vector3 camRot;
	
	void Start () {
        
        FollowObject = GameObject.Find("Player_Truck");
    }
		
	void Update () {
		
		
		if(GameEngine.IsPaused == true) {
			return;
		}
		
        camPos = transform.position;
        
		camPos.y = CamDistance.y;
        camPos.z = FollowObject.transform.position.z + CamDistance.z;
        transform.position = camPos;
		transform.LookAt(FollowObject.transform);
		
	}
}
