using UnityEngine;

public class LightReset : MonoBehaviour {

    public Vector3 TouchVectorAngle = Vector3.zero;
	
	// Update is called once per frame
	void Update () {
	
        // Resets rotation every frame, so the light ignores any parent rotation.
        transform.eulerAngles = TouchVectorAngle;
	}
}
