using UnityEngine;

public class SphereAdd : MonoBehaviour
{
	public static float DistOfCar = 0;
	public static double TotalDist=0;
	// Use this for initialization
	void  Start ()
	{
	
	}
	
	// Update is called once per frame
	void  Update ()
	{
		// The sphere is removed once the truck reaches it, which lets ResourcesLoad place the next
		// milestone.
		if (transform.position.z >= GS.MainTruck.transform.position.z) {
			Destroy (this.gameObject);
		} else {
			// This is negative while the sphere is ahead: sphere at -5000 and truck at -1000 give
			// -4000.
			DistOfCar = transform.position.z - GS.MainTruck.transform.position.z;
			TotalDist = -GS.MainTruck.transform.position.z;
		}
	}
}
