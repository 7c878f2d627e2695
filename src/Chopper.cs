/*
 * Flies a helicopter obstacle through one timed pass and drops spike strips or laser mines in
 * front of GS.MainTruck. The static coroutine ChopperAnimation picks the weapon and speed, then
 * steps the shared static ChopperCurrPosition from Entry through the turn and steady phases to
 * Exit, and finally to None. Each frame, Update reads that phase to rotate and move the transform.
 * It drops the weapon once per pass. Because the fields are static, every instance shares one
 * phase, weapon and transform, and the transform comes from the most recent Start.
 */
using UnityEngine;
using System.Collections;
using System;
public class Chopper : MonoBehaviour
{
	public static ChopperPosition ChopperCurrPosition = ChopperPosition.None;
	private static int chopperWapon  =  1;//0=spike,1=mine,2=mine&spike
	private static Transform chopperTr;
	private static Vector3 oldPosition;
	private static Vector3 newPosition;
	private static float chopperSpeed;
	private static bool isWeaponDrop;
	public GameObject ChopperLight;
	public static int EntrySide;
	private float chopperWaponPostionX;
	
	// Use this for initialization
	private void Start ()
	{
		chopperTr  =  gameObject.transform;
		isWeaponDrop  =  false;
		ChopperCurrPosition  =  ChopperPosition.None;
		GS.PlaySound(gameObject.audio);
		gameObject.audio.volume  =  0;

		if (Application.loadedLevelName  ==  "night") {
			ChopperLight.active  =  true;
		} else {
			ChopperLight.active  =  false;
		}
	}

	public static IEnumerator ChopperAnimation()
	{
		// Random.Range with ints excludes the maximum. Below difficulty 8 the result is 0 or 1
		// (spike or mine), and from 8 up it is 1 or 2 (mine, or both), so spike-only drops happen
		// only below 8.
		if (GS.IDifficulty < 8) {
			chopperWapon  =  UnityEngine.Random.Range(0, 2);
		} else {
			chopperWapon  =  UnityEngine.Random.Range(1, 3);
		}

		// The speed is fixed when the pass starts, so later changes to the truck's speed do not
		// change this flight.
		chopperSpeed  =  PlayerTruck.TruckCurrentSpeed + 50;
		isWeaponDrop  =  false;
		ChopperCurrPosition  =  ChopperPosition.Entry;

		// Phase lengths are Entry 1 s, each of the three turn phases and SteadyStart 0.5 s, Steady
		// 3 s and Exit 2 s, which makes the whole pass 8 s.
		yield return new WaitForSeconds(1.0f);

		ChopperCurrPosition  =  ChopperPosition.TurnStart;

		yield return new WaitForSeconds(0.5f);

		ChopperCurrPosition  =  ChopperPosition.TurnMiddle;

		yield return new WaitForSeconds(0.5f);

		ChopperCurrPosition  =  ChopperPosition.TurnEnd;

		yield return new WaitForSeconds(0.5f);

		ChopperCurrPosition  =  ChopperPosition.SteadyStart;

		yield return new WaitForSeconds(0.5f);

		ChopperCurrPosition  =  ChopperPosition.Steady;

		yield return new WaitForSeconds(3.0f);

		ChopperCurrPosition  =  ChopperPosition.Exit;

		yield return new WaitForSeconds(2.0f);

		ChopperCurrPosition  =  ChopperPosition.None;
	}

	// Update is called once per frame
	private void Update ()
	{
		if (PlayerTruck.IsSound) {
			gameObject.audio.mute  =  !PGS.PlayerProgress.IsSFX;
		} else {
			gameObject.audio.mute  =  true;
		}

		if (PlayerTruck.IsGamePaused) {
			return;
		}

		// In None the chopper is parked at (0, 13, 20) with zero rotation every frame, which
		// resets it for the next pass. Returning here also skips the game-over check and the drop.
		if (ChopperCurrPosition  ==  ChopperPosition.None) {
			gameObject.transform.position  =   new Vector3(0, 13, 20);
			gameObject.transform.rotation  =  Quaternion.Euler(0, 0, 0);
			return;
		}

		// The coroutine may keep advancing the phase after game over, but this check sets it back
		// to None on every frame while IsGameOver holds. On the next frame the None branch also
		// resets the rotation.
		if (PlayerTruck.IsGameOver) {
			ChopperCurrPosition  =  ChopperPosition.None;
			gameObject.transform.position  =   new Vector3(0, 13, 20);
			return;
		}

		gameObject.audio.volume  =  PGS.PlayerProgress.SFXVolume;
		//Weapon Drop 
		if ((Mathf.Abs(chopperTr.position.z) - Mathf.Abs(GS.MainTruck.transform.position.z)) > 200 && !isWeaponDrop) {
			// The drop needs the chopper's absolute z to exceed the truck's by more than 200.
			// isWeaponDrop, cleared by ChopperAnimation, limits it to one drop per pass.
			chopperWaponPostionX  =  UnityEngine.Random.Range(-6.5f, 6.5f);

			switch (chopperWapon) {
			case 0:
				Instantiate(Resources.Load("Prefabs/Obstacles/SpikeStrip"),
					new Vector3(chopperWaponPostionX, gameObject.transform.position.y, gameObject.transform.position.z),
					Quaternion.Euler(270, 0, 0));
				PlayerTruck.IsSpikeActive  =  true;
				PlayerTruck.IsSpikeHit  =  false;
				break;
			case 1:
				Instantiate(Resources.Load("Prefabs/Obstacles/Laser_Mine"),
					new Vector3(chopperWaponPostionX, gameObject.transform.position.y, gameObject.transform.position.z),
					Quaternion.Euler(270, 0, 0));
				break;
			// In the combined case both objects share one x, and the spike strip is placed 50
			// units lower in z than the mine.
			case 2:
				Instantiate(Resources.Load("Prefabs/Obstacles/SpikeStrip"),
					new Vector3(chopperWaponPostionX, gameObject.transform.position.y, gameObject.transform.position.z - 50),
					Quaternion.Euler(270, 0, 0));
				PlayerTruck.IsSpikeActive  =  true;
				PlayerTruck.IsSpikeHit  =  false;
				Instantiate(Resources.Load("Prefabs/Obstacles/Laser_Mine"),
					new Vector3(chopperWaponPostionX, gameObject.transform.position.y, gameObject.transform.position.z),
					Quaternion.Euler(270, 0, 0));
				break;
			default: break;
			}

			isWeaponDrop  =  true;
		}

		// Rotate amounts are degrees per frame, while Translate amounts are per-second rates
		// multiplied by deltaTime. EntrySide multiplies every sideways term, so its sign picks the
		// turn direction.
		switch (ChopperCurrPosition) {
		// The chopper sinks at 0.5 units a second while moving along its local -z.
		case ChopperPosition.Entry:
			//Entry
			chopperTr.Translate(0, -(0.5f * Time.deltaTime), -(chopperSpeed * Time.deltaTime));

			break;

		case ChopperPosition.TurnStart:
			//TurnStart
			chopperTr.Rotate(0, EntrySide * -0.03f, EntrySide * 0.3f);
			chopperTr.Translate(EntrySide * (5 * Time.deltaTime), 0, -(chopperSpeed * Time.deltaTime));
			break;

		case ChopperPosition.TurnMiddle:
			//TurnMiddle
			chopperTr.Rotate(0, 0, EntrySide * 0.2f);
			chopperTr.Translate(EntrySide * (5 * Time.deltaTime), 0, -(chopperSpeed * Time.deltaTime));
			break;

		case ChopperPosition.TurnEnd:
			//TurnEnd
			chopperTr.Rotate(0, 0, EntrySide * 0.1f);
			// The sideways rate drops from 5 to 3 units a second as the turn ends.
			chopperTr.Translate(EntrySide * (3 * Time.deltaTime), 0, -(chopperSpeed * Time.deltaTime));
			break;

		case ChopperPosition.SteadyStart:
			//SteadyStart

			if (Application.loadedLevelName  ==  "city" || Application.loadedLevelName  ==  "night") {
				// City and night scenes yaw one tenth as much (0.005 against 0.05 degrees per
				// frame).
				chopperTr.Rotate(0, EntrySide * 0.005f, 0);
			} else {
				chopperTr.Rotate(0, EntrySide * 0.05f, 0);
			}

			chopperTr.Translate(0, 0, -chopperSpeed * Time.deltaTime);
			break;

		case ChopperPosition.Steady:
			chopperTr.Rotate(0.03f, EntrySide * 0.02f, 0);
			chopperTr.Translate(0, 0, -chopperSpeed * Time.deltaTime);
			//Steady
			break;

		// In city and night scenes the chopper climbs at 6 units a second; elsewhere it slides
		// sideways at 8 units a second, opposite to the sign of EntrySide.
		case ChopperPosition.Exit:
			//Exit
			chopperTr.Rotate(1, EntrySide * 0.7f, 0f);

			if (Application.loadedLevelName  ==  "city" || Application.loadedLevelName  ==  "night") {
				chopperTr.Translate(0, 6 * Time.deltaTime, -chopperSpeed * Time.deltaTime);
			} else {
				chopperTr.Translate(EntrySide * -(8 * Time.deltaTime), 0, -chopperSpeed * Time.deltaTime);
			}

			break;
		default: break;
		}
	}
}
