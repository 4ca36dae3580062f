/*
 * Drives a car along its PointManager path. Each frame it first brakes while ahead of Target's
 * path position. Otherwise it steers toward a point between the current and next waypoint, and
 * gases or brakes to hold that waypoint's Speed. At the last waypoint it brakes, and with
 * ApllyStateForOnBoard it unloads up to two passengers after 1.2 seconds and switches the car off.
 */
using UnityEngine;
using System.Collections;

public class CarAI : MonoBehaviour
{
	private CarPublics CarP;
	private PointManager TargetPM;
	public GameObject Target;
	private RaycastHit Hit;

	PointManager PM;
	Vector3 localTarget;
	float targetAngle;


	private bool CarIsBegan;
	public bool ApllyStateForOnBoard;
	public bool PlayerAI;
	public CharacterPublics[] CPs = new CharacterPublics[2];

	public float DistToFallow = 0.7f;
	public float DistToBegin = 0.7f;

	void Start()
	{
		CarP = GetComponent<CarPublics>();
		Debug.Log("Difficulty");
		PM = GetComponent<PointManager>();
		if (Target != null)
			TargetPM = Target.GetComponent<PointManager>();
	}
	
	void Update()
	{
		// Holding back while ahead of Target keeps this car pacing it rather than passing it.
		if (Target != null && isAheadOfTarget())
		{
			CarP.Brake(50);
			return;
		}

		if (PM.CurrentPoint == PM.Points.Length - 1)
		{
			CarP.Brake(100);
			if (ApllyStateForOnBoard)
			{
				StartCoroutine(Apllystates());
				StartCoroutine(CarP.Switch(false,false,1));
			}
		}
		else
		{
			SteerToSend(PM.Points[PM.CurrentPoint]);

		
			if (rigidbody.velocity.magnitude < PM.Points[PM.CurrentPoint].Speed)
			{
				if (PlayerAI)
					CarP.Gas((CarP.MaxEnginePower + Vector3.Distance(transform.position, Camera.main.transform.position) * 2.2f) * Time.deltaTime);
				else
					CarP.Gas((CarP.MaxEnginePower + Vector3.Distance(transform.position, Camera.main.transform.position) * 2.2f) * Time.deltaTime*DifficultyManager.Difficulty);

			}
			else CarP.Brake(10);

			PM.CalculateDistnces();
		}
		
	}

	IEnumerator Apllystates()
	{
		yield return new WaitForSeconds(1.2f);
		foreach (var CP in CPs)
		{
			if (CP != null)
			{
				CP.transform.parent = null;
				CP.SetCollidersActive(true);
				CP.ApplyState();

			}
		}
		// Emptying the seats stops already unloaded passengers from being handled again.
		CPs = new CharacterPublics[2];
	}

	void SteerToSend(CarPoint P)
	{
		// Update handles the last waypoint first, so CurrentPoint+1 is a valid index here. The aim
		// point lies PM.Zarib of the way to the next waypoint.
		localTarget = transform.InverseTransformPoint(PM.Points[PM.CurrentPoint].P.position + (PM.Points[PM.CurrentPoint+1].P.position- PM.Points[PM.CurrentPoint].P.position) * PM.Zarib);
		targetAngle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;

		// Beyond a 10 degree dead zone, steering is all or nothing at 30 degrees.
		if (Mathf.Abs(targetAngle) > 10)
		{
			if (targetAngle > 0)		CarP.Turn(30);
			if (targetAngle < 0)		CarP.Turn(-30);
		}
		else CarP.Turn(0);
	}

	bool isAheadOfTarget()
	{
		// Uses DistToBegin until the car first goes faster than 10, then DistToFallow. For
		// example, target PosValue 5.3 and DistToFallow 0.7 count as ahead once own PosValue
		// exceeds 4.6.
		if (CarIsBegan)
		{
			if (PM.PosValue > TargetPM.PosValue - DistToFallow)
				return true;
		}
		else
		{
			if (rigidbody.velocity.magnitude > 10)
				CarIsBegan = true;

			if (PM.PosValue > TargetPM.PosValue - DistToBegin)
				return true;

		}
			return false;
	}

	/// <summary>
	/// Fills the two seats in order; a third call logs an error and drops the character.
	/// </summary>
	public void AddPersonToCar(CharacterPublics CP)
	{
		if (CPs[0] == null)
			CPs[0] = CP;
		else if (CPs[1] == null)
			CPs[1] = CP;
		else
			Debug.LogError("Car is Full");


	}
}
