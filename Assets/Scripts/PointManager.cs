/*
 * Tracks a car's progress along Points. Awake fills Points from PointsObj's children with
 * SpeedToSet. Update turns position into PosValue, a waypoint index plus a fraction. Controllers
 * call CalculateDistnces to move CurrentPoint forward.
 */
using UnityEngine;

public class PointManager : MonoBehaviour
{

	public GameObject PointsObj;
	public CarPoint[] Points;
	public int CurrentPoint;
	public float PosValue;
	float OldDistFromCurrent;
	float OldDistFromNext;

	public float SpeedToSet = 20;
	void Awake()
	{
		if (!PointsObj)
			return;
		int i = 0;


		foreach (Transform T in PointsObj.transform)
		{
			// Points must already hold at least as many entries as PointsObj has children.
			Points[i].P = T;
			Points[i++].Speed = SpeedToSet;
		}
	}



	void Start()
	{
		if (Points.Length == 0)
		{
			enabled = false;
		}
	}

	public void Update()
	{
		CalculatePosValue();
	}

	float DistToA1;
	float DistToB1;
	float TotadDist1;
	public float Zarib;
	void CalculatePosValue()
	{
		if (CurrentPoint > 0)
		{
			DistToA1 = (transform.position - Points[CurrentPoint - 1].P.position).magnitude;
			DistToB1 =(transform.position - Points[CurrentPoint ].P.position).magnitude;
			TotadDist1 = DistToA1+DistToB1;
			// Fraction of the way from the previous point to the current one: 3 from the previous
			// and 1 from the current give 0.75, so PosValue is CurrentPoint+0.75.
			Zarib = DistToA1 / TotadDist1;
			PosValue = CurrentPoint+Zarib;
		}
		else PosValue = 0;
	}

	public void CalculateDistnces()
	{
		if (!enabled)
		return;

		if (CurrentPoint + 1 >= Points.Length)
		{
			return;
		}

		float DistFromCurrent = (transform.position - Points[CurrentPoint].P.position).magnitude;
		float DistFromNext = (transform.position - Points[CurrentPoint+1].P.position).magnitude;	
		// Advances only when moving away from the current point and toward the next while within
		// 15 of it; the 0.005 margins ignore tiny changes.
		if (DistFromCurrent > OldDistFromCurrent + 0.005f && DistFromNext < OldDistFromNext - 0.005f && DistFromCurrent<15)
		{
			CurrentPoint++;
		}
		OldDistFromCurrent = DistFromCurrent;
		OldDistFromNext = DistFromNext;


	}
}
