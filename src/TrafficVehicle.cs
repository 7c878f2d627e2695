/*
 * Moves one traffic vehicle along its local -z each frame. Once a train crossing or cop truck is
 * within 50 units, it slows to 75% and drifts sideways, and it stops when the blocker is within
 * 10. BehaviourSettings runs every 0.1 s from Start: it refreshes the cop truck, calls
 * FindTrainBlock to set the blocker flags, and destroys the vehicle once it is 50 units past
 * GS.MainTruck in z. The vehicle registers with NotificationCentre under names matching
 * ObstacleAdd, ObstacleRemove and DifficultyChange.
 */
using System.Diagnostics;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using IxlaVel.Gaming.Engine;
public class TrafficVehicle : MonoBehaviour
{
	public bool IsCarStopped  =  false;
	public const int HIGH_SPEED_CAR_GAP = 15;
	public float StopDistance = 50.0f;
	public float StartPosition;
	public bool IsChangeLane = false;
	public bool IsOverTake = false;

	private float zDistance;
	private float fSpeedVehicle;
	private Transform vehicleTrans;
	private float translationX;
	private int driftSign = 1;
	/// <summary>
	/// One stopwatch is shared by all vehicles. It is started by whichever Start finds it idle.
	/// </summary>
	private static Stopwatch highspeedStopWatch = new Stopwatch();
	private float translation;
	private int trainDistance;
	private int copDistance;
	private int obstacleStopDistance;
	private GameObject gameObstacle;
	private int lastYRot;
	/// <summary>
	/// FindTrainBlock only ever sets these two flags to true, and once set they stay set for the
	/// vehicle's life.
	/// </summary>
	private bool isBlockerWithin50 = false;
	private bool isBlockerWithin10  =  false;
	/// <summary>
	/// isCarSided is set when the vehicle leaves the x band. It halts movement and FindTrainBlock,
	/// and it lets OnTriggerEnter destroy the vehicle.
	/// </summary>
	private bool isCarSided  =  false;
	private GameObject copTruck;
	private GameObject[] copTrucks;
	private bool isHighSpeedCar  =  false;

	private void Awake()
	{
		NotificationCentre.AddObserver(this, "ObstacleAdd");
		NotificationCentre.AddObserver(this, "ObstacleRemove");
		NotificationCentre.AddObserver(this, "DifficultyChange");
	}
	// Use this for initialization
	private void Start()
	{
		IsCarStopped  =  false;
		fSpeedVehicle  =  GS.TrafficVehicleSpeed(transform.position.x);
		GS.PlaySound(gameObject.audio);
		vehicleTrans  =  transform;
		StartPosition  =  vehicleTrans.position.x;
		isBlockerWithin50 = false;

		if (!highspeedStopWatch.IsRunning) {
			highspeedStopWatch.Start();
		}

		// Only objects named "Vehicle_Car…" that start at a negative x can become the fast car.
		if (gameObject.name.StartsWith("Vehicle_Car") && StartPosition < 0) {
			// Compares the total time elapsed, in seconds, against HIGH_SPEED_CAR_GAP, the 15
			// second gap.
			if (highspeedStopWatch.Elapsed.TotalSeconds > HIGH_SPEED_CAR_GAP) {
				isHighSpeedCar  =  true;
				fSpeedVehicle  =  180.0f;
				// Reset both zeroes and stops the stopwatch, so the next vehicle's Start restarts
				// it. This gives at most one fast car per 15 s.
				highspeedStopWatch.Reset();
			}
		}

		ObstacleAdd();
		// A car with zero yaw moves with driftSign -1, any other yaw with +1. Translate uses local axes,
		// so this keeps the sideways drift in the same world direction.
		driftSign  =  vehicleTrans.rotation.eulerAngles.y  ==  0 ? -1 : 1;
		// Sideways speed in units a second, applied with each frame's deltaTime; for example
		// StartPosition -4 and driftSign 1 gives 10 + 4 = 14, so 0.28 in a 0.02 s frame.
		translationX  =  (10 * driftSign - StartPosition);
		// BehaviourSettings first runs at once and then every 0.1 s until the object is destroyed.
		InvokeRepeating("BehaviourSettings", 0.0f, 0.1f);
	}

	private IEnumerator WaitForTime(float time)
	{
		yield return new WaitForSeconds(time);
	}

	// Update is called once per frame
	private void Update()
	{
		if (PlayerTruck.IsSound) {
			audio.mute  =  !PGS.PlayerProgress.IsSFX;
		} else {
			gameObject.audio.mute  =  true;
		}

		if (PlayerTruck.IsGameOver) {
			return;
		}

		if (PlayerTruck.IsEndAnimPlaying || PlayerTruck.IsCarCollision || IsCarStopped || isCarSided) {
			audio.loop  =  false;
			audio.Pause();
			return;
		}

		// Leaving the -10 to 10 x band stops the vehicle permanently: isCarSided then makes every
		// later Update return early.
		if (!GameEngine.Between(vehicleTrans.position.x, -10, 10)) {
			translation  =  0f;
			translationX  =  0f;
			gameObject.GetComponent<CollidorSettings>().enabled  =  false;
			collider.enabled  =  true;
			isCarSided  =  true;
			IsCarStopped  =  true;
			return;
		}

		zDistance  =  GS.MainTruck.transform.position.z - vehicleTrans.position.z;

		// Only vehicles on the positive-x side stop, and only when GS.MainTruck's z minus the
		// vehicle's z lies between 0 and StopDistance.
		if (GameEngine.Between(zDistance, 0, StopDistance)) {
			if (base.transform.position.x > 0) {
				IsCarStopped  =  true;
			}
		}

		translation  =  Time.smoothDeltaTime * fSpeedVehicle;

		if (isBlockerWithin50) {
			// driftSign is applied again on top of translationX, so the sideways rate works out to
			// 10 - StartPosition * driftSign.
			vehicleTrans.Translate(translationX * driftSign * Time.deltaTime, 0, -translation * 0.75f);
		} else {
			vehicleTrans.Translate(0, 0, -translation);
		}
	}

	private void DifficultyChange()
	{
		// A fast car keeps its 180 speed through difficulty changes.
		if (!isHighSpeedCar) {
			fSpeedVehicle  =  GS.TrafficVehicleSpeed(vehicleTrans.position.x);
		}
	}

	private void ObstacleAdd()
	{
		gameObstacle  =  GameObject.Find("_Obstacles");

		if (gameObstacle  !=  null) {
		} else {
			gameObstacle  =  null;
		}

		copTrucks  =  null;
	}

	private void ObstacleRemove()
	{
		gameObstacle  =  null;
		copTruck  =  null;
		copTrucks  =  null;
	}



	private void BehaviourSettings()
	{
		// Only the root of the first object tagged tagGameOverPolice is used, and it replaces
		// gameObstacle.
		copTrucks  =  GameObject.FindGameObjectsWithTag("tagGameOverPolice");

		if (copTrucks.Length  ==  0) {
			copTruck  =  null;
		} else {
			copTruck  =  copTrucks[0].transform.root.gameObject;
			gameObstacle  =  copTruck.transform.root.gameObject;
		}

		FindTrainBlock();

		if (vehicleTrans.position.z >= (GS.MainTruck.transform.position.z + 50)) {
			Destroy(gameObject);
			return;
		}
	}

	private void FindTrainBlock()
	{
		// There is nothing to measure when there is neither a crossing nor a cop truck, or when
		// the vehicle has already stopped or left the road.
		if ((AddTrainCorssing.TrainCrossing  ==  null && copTruck  ==  null) || (IsCarStopped || isCarSided)) {
			return;
		}

		// For a yaw near 0 the distance is |obstacle z| - |vehicle z|, and for a yaw near 180 it
		// is the reverse. Both are truncated to int. Other headings are skipped.
		if (GameEngine.Between(transform.rotation.eulerAngles.y, -20, 20)) {
			if (AddTrainCorssing.TrainCrossing  !=  null) {
				trainDistance  =  (int)(Mathf.Abs(AddTrainCorssing.TrainCrossing.transform.position.z) - Mathf.Abs(vehicleTrans.position.z));
			} else {
				trainDistance  =  0;
			}

			if (copTruck  !=  null) {
				copDistance  =  (int)(Mathf.Abs(copTruck.transform.position.z) - Mathf.Abs(vehicleTrans.position.z));
			} else {
				copDistance  =  0;
			}
		} else if (GameEngine.Between(transform.rotation.eulerAngles.y, 160, 200)) {
			if (AddTrainCorssing.TrainCrossing  !=  null) {
				trainDistance  =  (int)(Mathf.Abs(vehicleTrans.position.z) - Mathf.Abs(AddTrainCorssing.TrainCrossing.transform.position.z));
			} else {
				trainDistance  =  0;
			}

			if (copTruck  !=  null) {
				copDistance  =  (int)(Mathf.Abs(vehicleTrans.position.z) - Mathf.Abs(copTruck.transform.position.z));
			} else {
				copDistance  =  0;
			}
		} else {
			return;
		}

		// The nearest positive distance wins: cop 30 and train 12 give 12, and cop -5 and train 40
		// give 40. If neither is positive the result is 0 and the method returns.
		if (copDistance <= 0 && trainDistance > 0) {
			obstacleStopDistance  =  trainDistance;
		} else if (copDistance > 0 && trainDistance <= 0) {
			obstacleStopDistance  =  copDistance;
		} else if (copDistance > 0 & trainDistance > 0) {
			obstacleStopDistance  =  copDistance <= trainDistance ? copDistance : trainDistance;
		} else {
			obstacleStopDistance  =  0;
		}

		if (obstacleStopDistance <= 0f) {
			return;
		}

		if (obstacleStopDistance <= 50) {
			isBlockerWithin50  =  true;
		}

		// Only positive distances reach this point, so in practice this covers 1 to 10. Stopping
		// here also ends later checks.
		if (GameEngine.Between(obstacleStopDistance, -2, 10)) {
			isBlockerWithin10  =  true;
			IsCarStopped  =  true;
		}
	}
	/// <summary>
	/// To handle the head on collissions
	/// </summary>
	/// <param name="collision"></param>
	void OnTriggerEnter(Collider collision)
	{
		// A trigger destroys the vehicle only if it has left the road and has seen a blocker.
		if (isBlockerWithin50 || isBlockerWithin10) {
			if (isCarSided) {
				Destroy(gameObject);
			}
		}
	}
}
