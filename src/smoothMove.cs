using UnityEngine;

public class smoothMove : MonoBehaviour {
	
	public float smooth = 2.0f;
	public float tiltAngle = 30.0f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Axis input runs from -1 to 1, so the tilt target stays within plus or minus tiltAngle.
		float tiltAroundZ = Input.GetAxis("Horizontal") * tiltAngle;
		float tiltAroundX = Input.GetAxis("Vertical") * tiltAngle;
		
		Quaternion target = Quaternion.Euler(tiltAroundX,0, tiltAroundZ);
		
		// Slerp eases toward the target each frame. With smooth 2 at 60 fps it covers about 3% of
		// the remaining angle per frame.
		transform.rotation = Quaternion.Slerp(transform.rotation,target,Time.deltaTime*smooth);
	}
}
