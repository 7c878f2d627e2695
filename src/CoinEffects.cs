/*
 * Plays each child Animation of the coin object in turn, waiting CoinTimeStop seconds between
 * starts so they run staggered.
 */
using UnityEngine;
using System.Collections;

public class CoinEffects : MonoBehaviour {

	private Animation[] coinsAni;

	public float CoinTimeStop = 0.25f;
	
	// Use this for initialization
	IEnumerator Start () {
		coinsAni = gameObject.GetComponentsInChildren<Animation>();
		foreach(Animation ca in coinsAni) {
			ca.Play();
			yield return new WaitForSeconds(CoinTimeStop);
		}
		
	}
}
