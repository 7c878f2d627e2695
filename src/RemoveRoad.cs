/*
 * Destroys this road patch once its z is 2000 or more above the truck's, lowering the shared patch
 * count.
 */
using UnityEngine;

public class RemoveRoad : MonoBehaviour
{
	void  Start ()
	{
	
	}
	
	void  Update ()
	{
		if (transform.position.z >= GS.MainTruck.transform.position.z + 2000f) {
			Destroy (this.gameObject);
			if (ResourcesLoad.NoOfRoadPatches > 0)
				ResourcesLoad.NoOfRoadPatches--;
		}

	}
}
