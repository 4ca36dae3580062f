/*
 * Mobile driving, with the mode read from PlayerPrefs at Start. In tilt mode steering builds from
 * changes in tilt, and a touch on the right half accelerates while the left half reverses. In
 * touch mode the screen is split in fifths: the rightmost fifth accelerates, up to the middle
 * reverses, from one fifth to the middle steers right, and the leftmost fifth steers left. A
 * waypoint pull is added to steering, and steer then drifts toward zero at 0.25 per second.
 */
using UnityEngine;

public class CarMobileControl : MonoBehaviour
{

	CarPublics CP;

	float Speed;
	public GameObject CarCamPos;
	public float maxSteer = 30;
	float power;
	float steer;
	float brake;

	public static  bool ControlWithTouch=false;
	void Start()
	{
		ControlWithTouch = PlayerPrefs.GetInt("ControlWithTouch",0)==1;
		CP = GetComponent<CarPublics>();
		PM= GetComponent<PointManager>();
	}

	void Update()
	{
		TurnAI();

		power = 0;
		brake = 0;

		if (!ControlWithTouch)
		{
		// Only the change in tilt since last frame is added, so steer builds up. For example, a
		// car at rest going from tilt 0.1 to 0.2 adds 0.12*30*2 = 7.2 degrees.
		steer += ((Input.acceleration.x * 1.2f - OldAccelearionX)) * (maxSteer / (1.0f + (rigidbody.velocity.magnitude) * 0.06f))*2;
		OldAccelearionX = Input.acceleration.x * 1.2f;
		}
		else
		{
			steer = 0;
		}

		// When several touches are active, the last one in the list decides power and steer.
		foreach (var T in Input.touches)
		{
			if (T.phase != TouchPhase.Ended && T.phase != TouchPhase.Canceled)
			{
				if (ControlWithTouch)
				{
					if (T.position.x > Screen.width / 5 * 4)
					{
						power = CP.MaxEnginePower * 0.02f;

					}
					else if (T.position.x > Screen.width / 2)
					{
						power = CP.MaxEnginePower * -0.02f;

					}
					else if (T.position.x > Screen.width / 5 )
					{
						steer = (float) (maxSteer / (1.0 + (rigidbody.velocity.magnitude)*0.06));
					}
					else
					{
						steer = (float) (maxSteer / (1.0 + (rigidbody.velocity.magnitude) * 0.06))*-1;
					}

				}

				else
				{


					if (T.position.x > Screen.width / 2)
					{
						power = CP.MaxEnginePower * 0.02f;

					}
					else
					{
						power = CP.MaxEnginePower * -0.02f;

					}

				}
			}
		}

		CP.Turn(steer+Mathf.Min(SmartSteering * 5,10));



		if (brake > 0)
		{
			CP.Brake(brake);
		}
		else if (power>0)
		{
			CP.Gas(power);
		}
		else
		{
			// With no touch, power is 0, so Gas releases the motor; reverse requests are halved.
			CP.Gas(power*0.5f);
		}

		PM.CalculateDistnces();
		if (steer > 0)
		{
			steer -= Time.deltaTime*0.25f;
		}
		else
		{
			steer += Time.deltaTime*0.25f;
		}




	}


	float OldAccelearionX;

	PointManager PM;
	Vector3 localTarget;
	float targetAngle;
	float SmartSteering;

	public void TurnAI()
	{
		// Skipped while the car is switched off, because SwitchOnOff disables PointManager.
		if (!PM.enabled)
			return;

		localTarget = transform.InverseTransformPoint(PM.Points[PM.CurrentPoint].P.position);
		targetAngle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
		SmartSteering = targetAngle / 45;
	}
}
