/*
 * Draws the truck's health bar by sliding the material's texture offset with PlayerTruck.Health
 * and tinting it green, yellow or red, and hides the bar and its shadow at zero health.
 */
using UnityEngine;

public class LifeBarOffset : MonoBehaviour {

	public GameObject LifeBarShadow;
	
	private Material objMat;
	
	// Use this for initialization
	void Start () {
		objMat = gameObject.renderer.material;
		gameObject.renderer.material.color = Color.green;
		gameObject.renderer.enabled = true;
		LifeBarShadow.renderer.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Health 4 gives offset 0 and health 1 gives offset 3, so each lost point shifts the
		// texture by one whole unit.
		objMat.SetTextureOffset("_MainTex",new Vector2(4 - (float) PlayerTruck.Health ,0)  );
		
		// Set Color based on Life
		
		if(PlayerTruck.Health >= 3) {
			gameObject.renderer.material.color = Color.green;
		}
		else if (PlayerTruck.Health == 2) {
			gameObject.renderer.material.color = Color.yellow;
		}
		else if (PlayerTruck.Health == 1) {
			gameObject.renderer.material.color = Color.red;
		}
		else if(PlayerTruck.Health == 0) {
			gameObject.renderer.enabled = false;
			LifeBarShadow.renderer.enabled = false;
		}
	}
}
