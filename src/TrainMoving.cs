/*
 * Moves a train along its local x at PlayerTruck.TrainSpeed per second. It plays its sound once
 * when its z is no more than 400 below GS.MainTruck's. Game over schedules its destruction after 2
 * s, and a car collision freezes it.
 */
using UnityEngine;

public class TrainMoving : MonoBehaviour
{
	bool isSoundPlayed;

	// Update is called once per frame
	void Update()
	{
		if (PlayerTruck.IsSound) {
			audio.mute  =  !PGS.PlayerProgress.IsSFX;
		} else {
			gameObject.audio.mute  =  true;
		}

		if (PlayerTruck.IsGameOver) {
			Destroy(gameObject, 2.0f);
			return;
		}

		if (PlayerTruck.IsCarCollision) {
			return;
		}

		if ((transform.position.z - GS.MainTruck.transform.position.z) >= -400 && !isSoundPlayed) {
			if (PlayerTruck.IsSound) {
				audio.mute  =  !PGS.PlayerProgress.IsSFX;
			} else {
				gameObject.audio.mute  =  true;
			}

			GS.PlaySound(audio);
			isSoundPlayed  =  true;
		}

		float translation = Time.deltaTime * PlayerTruck.TrainSpeed;
		transform.Translate(translation, 0, 0);
	}
}
