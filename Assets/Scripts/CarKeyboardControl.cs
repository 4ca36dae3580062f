/*
 * Keyboard driving: the vertical axis gives power, horizontal steering shrinks with speed, space
 * brakes, and a small pull toward the current waypoint is added to steering.
 */
using UnityEngine;

public class CarKeyboardControl : MonoBehaviour
{

	CarPublics CP;

	float Speed;
	public float maxSteer = 30;
	float power;
	float steer;
	float brake;

	PointManager PM;
	Vector3 localTarget;
	float targetAngle;
	float SmartSteering;
	void Start()
	{
		CP = GetComponent<CarPublics>();
		PM = GetComponent<PointManager>();
	}
	
	void Update()
	{
		TurnAI();

	

		power = Input.GetAxis("Vertical") * CP.MaxEnginePower * Time.deltaTime;
		// For example, speed 10 and maxSteer 30 give at most 30/1.6 = 18.75 degrees.
		steer = (float)(Input.GetAxis("Horizontal") * (maxSteer / (1 + (rigidbody.velocity.magnitude) * 0.06)));
		brake = (Input.GetKey("space") ? CarPublics.BrakePower : 0);
		// The waypoint pull is capped at +10 to the right only; a target 90 degrees left gives
		// -10.
		CP.Turn(steer + Mathf.Min(SmartSteering * 5, 10));
		if (brake > 0)
		{
			CP.Brake(brake);
		}
		else
		{
			CP.Gas(power);
		}
		PM.CalculateDistnces();

	}



	public void TurnAI()
	{
		localTarget = transform.InverseTransformPoint(PM.Points[PM.CurrentPoint].P.position);
		targetAngle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
		SmartSteering = targetAngle / 45;
	}
}
