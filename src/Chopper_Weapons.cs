/*
 * Lowers a dropped obstacle to a height set by its tag over 1 s with iTween: 0.2 for spike strips,
 * 0.05 for mines, and 0 otherwise. It waits 1.04 s, plays the matching sound at the saved SFX
 * volume, and then starts the object's animation.
 */
using UnityEngine;
using System.Collections;

public class Chopper_Weapons : MonoBehaviour
{

	// Use this for initialization
	IEnumerator Start()
	{
		float Y  =  0;
		transform.localRotation  =  Quaternion.Euler(270, 0, 0);

		if (gameObject.tag  ==  "tagSpikeStrip") {
			Y  =  0.2f;
		} else if (gameObject.tag  ==  "tagGameOverMine") {
			Y  =  0.05f;
		}

		iTween.MoveTo(gameObject, iTween.Hash("name", "chopperWapon", "y", Y, "time", 1.0f));
		yield return new WaitForSeconds(1.04f);

		if (gameObject.tag  ==  "tagSpikeStrip") {
			GameObject.Find("sounds/Spikes").audio.volume  =  PGS.PlayerProgress.SFXVolume;
			GS.PlaySound(GameObject.Find("sounds/Spikes").audio);
		} else if (gameObject.tag  ==  "tagGameOverMine") {
			GameObject.Find("sounds/Mine_Activation").audio.volume  =  PGS.PlayerProgress.SFXVolume;
			GS.PlaySound(GameObject.Find("sounds/Mine_Activation").audio);
		}

		gameObject.animation.Play();
	}
}
