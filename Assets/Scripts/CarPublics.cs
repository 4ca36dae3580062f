/*
 * Central car component. Controllers call Gas, Brake and Turn each frame: motor torque goes to
 * front wheels 0 and 1, brakes act on rear wheels 2 and 3, and Turn also adds yaw torque and
 * anti-roll. Update animates wheels, suspension and LolaObj only near the camera, rights the car
 * when two or more wheels leave the ground, drives dust and engine audio. SwitchOnOff and Switch
 * turn the car on or off and hand control to the player or CarAI. Wheels and WheelObjects must
 * list the same four wheels in the same order.
 */
using UnityEngine;
using System.Collections;

public class CarPublics : MonoBehaviour
{

	private bool isOn = false;
	/// <summary>
	/// Switching off stops audio, rests wheel meshes at their centres, disables the collider,
	/// PointManager, controllers and this component; OnDisable then stops the body and makes it
	/// kinematic 2 seconds later.
	/// </summary>
	public bool SwitchOnOff
	{
		get{return isOn;}
		set
		{
			if (value)
			{
				audio.Play();
				rigidbody.isKinematic = false;
				GetComponent<Collider>().enabled = true;
				GetComponent<PointManager>().enabled = true;
				enabled = true;
				rigidbody.centerOfMass = CarCOM;
			}
			else
			{
				audio.Stop();
				CalculateStoppedSuspension();
				GetComponent<Collider>().enabled = false;
				GetComponent<PointManager>().enabled = false;
				if (GetComponent<CarMobileControl>())
				{
					GetComponent<CarMobileControl>().enabled = false;
				}
				GetComponent<CarAI>().enabled = false;
				if (BackLightsObj)
				{
					BackLightsObj.SetActive(false);
				}
				enabled = false;
			}
			isOn = value;
		}
	}
	//Publics
	float travelL = 1.0f;
    float travelR = 1.0f;
	float AntiRoll = 130000;
	public float EQForce = 5000;
	/// <summary>
	/// Applied in Awake and again each time the car switches on.
	/// </summary>
	private Vector3 CarCOM = new Vector3(0,0.15f,0.3680074f);
	public float MaxEnginePower=10;
	public float MaxSpeed = 6;
	public float DistFromCameraHigh = 10;
	public float DistFromCameraMed = 15;
	public bool Dustify = false;
	//Publics
	public WheelCollider[] Wheels;
	public GameObject[] FrontWheels;
	public GameObject[] WheelObjects;
	//Chidos

	WheelCollider W;
	Vector3 WCenter;
	RaycastHit hit;
	float CurrentSteer;
	int j = 0;
	AudioSource CrashSnd;
	WheelHit Whit;
	//Chidos

	//Lola

	public GameObject LolaObj;
	Vector3 OldVel;
	float rot;

	Vector3 Acceleration = new Vector3();
	float Speed;

	#region Tadol
	Vector3 WorldUp;
	Vector3 ForcePoint;
	float ForceAmount;
	Vector3 ForceVector;

	public GameObject ObjUp;
	public GameObject ObjDown;
	float TadolDist;
	int WheelCount;

	public ParticleSystem[] PSs;
	#endregion

	/// <summary>
	/// Static, so one value is shared by all cars; each car's Start overwrites it with its own mass
	/// times 0.04, e.g. mass 1000 gives 40.
	/// </summary>
	public static float BrakePower = 30;
	float LastGasPower;
	Vector3  TadolVec;
	Vector3 SteerVec;
	Vector3 LolaVec;
	Vector3 SuspensionVec;
	float tmpSuspension;

	public GameObject BackLightsObj;
	void OnDisable()
	{
		// A coroutine cannot start on an inactive object; it keeps running after this component is
		// disabled.
		if (gameObject.activeInHierarchy)
			StartCoroutine(SetKinematicTrue());
	}
	IEnumerator SetKinematicTrue()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		yield return new WaitForSeconds(2);
		rigidbody.isKinematic = true;
	}
	void Awake()
	{
		rigidbody.centerOfMass = CarCOM;
	}
	void Start()
	{
		// The second AudioSource on the object is used as the crash sound.
		CrashSnd = GetComponents<AudioSource>()[1];
		BrakePower = rigidbody.mass * 0.04f;
		// The ObjUp to ObjDown distance is the length of the upright reference used by Taadol.
		TadolDist = (ObjUp.transform.position - ObjDown.transform.position).magnitude;
		TadolVec = new Vector3(0, TadolDist, 0);
	}

	/// <summary>
	/// Sets the on or off state at once, then after Delay gives control to CarMobileControl for the
	/// player or to CarAI, which stays off when the car is switched off. Non-player cars drop
	/// BackLightsObj, so Gas and Brake never toggle lights.
	/// </summary>
	public IEnumerator Switch(bool OnOff, bool isPlayer, float Delay)
	{
		SwitchOnOff = OnOff;

		if (isPlayer)
		{
			if (OnOff)
				UIManager.EnableCarControls();
			else
				UIManager.DisableCarControls();
			BackLightsObj.SetActive(true);
			Debug.Log("Enabled Lights for player");
		}
		else
		{
			BackLightsObj = null;
		}

		yield return new WaitForSeconds(Delay);
		if (isPlayer)
		{
			GetComponent<CarMobileControl>().enabled = true;
			GetComponent<CarAI>().enabled = false;
			Dustify = true;
		}
		else
		{
			if (GetComponent<CarMobileControl>())
			{
				GetComponent<CarMobileControl>().enabled = false;
			}
			GetComponent<CarAI>().enabled = OnOff;

		}
	  
	}
	void Update()
	{
		// Detail depends on camera distance: within DistFromCameraMed wheels and suspension are
		// updated, and within DistFromCameraHigh LolaObj is also animated.
		if ((Camera.main.transform.position - transform.position).magnitude < DistFromCameraMed)
		{
			WheelVisuals();
			CalculateSuspension();

			if ((Camera.main.transform.position - transform.position).magnitude < DistFromCameraHigh)
			{
				Lola();
			}
		}
		Taadol();



		// Below speed 7 after gas was applied, dust emits at 20 instead of following speed;
		// clearing LastGasPower means this waits for another Gas call.
		if(rigidbody.velocity.magnitude < 7 && LastGasPower>0)
		{
			Particlize(true, 20);
			LastGasPower = 0;
		}
		else{
		Particlize(true, (rigidbody.velocity.magnitude));
		}

		if (SwitchOnOff)
		{
			// For example, speed 10 gives volume 0.4 and pitch 1.1.
			audio.volume = 0.1f + rigidbody.velocity.magnitude * 0.03f;
			audio.pitch = 0.8f + rigidbody.velocity.magnitude * 0.03f;
		}	

	}

	public void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.layer == 9)
		{
			// Scales velocity by 1.03 minus relative speed over 35; relative speed 7 gives 0.83,
			// and above about 36 the factor turns negative.
			rigidbody.velocity *= 1.03f - (col.relativeVelocity.magnitude / 35f);
		}
		if (col.gameObject.layer == 9 || col.gameObject.layer == 18)
		{
			if (col.contacts.Length > 0)
			{
				PublicFunctions.CarHitParticlize(col.contacts[0].point, col.relativeVelocity);
				// Relative speed 15 or more gives full volume, since AudioSource clamps volume at
				// 1.
				CrashSnd.volume = col.relativeVelocity.magnitude / 15;
				CrashSnd.pitch = Random.Range(0.8f, 1);
				CrashSnd.Play();
			}

		}
	}

	public void Gas(float Power)
	{
		// A request opposite to the front wheel's spin brakes instead, so reversing starts only
		// once that wheel stops.
		if (Wheels[0].rpm * Power < 0)
		{
			Brake(BrakePower);
			return;
		}


		if (Power > MaxEnginePower)
		{
			Power = MaxEnginePower;
		}
		else if (Power < -MaxEnginePower)
		{
			Power = -MaxEnginePower;
		}


		

		// At or above MaxSpeed, or with zero power, the motor is released and a tiny brake torque
		// is left on all wheels.
		if (Power != 0 && rigidbody.velocity.magnitude < MaxSpeed)
		{
			Wheels[0].brakeTorque = 0;
			Wheels[0].motorTorque = Power;
			Wheels[1].brakeTorque = 0;
			Wheels[1].motorTorque = Power;
			Wheels[2].brakeTorque = 0;
			Wheels[3].brakeTorque = 0;
		}
		else
		{
			Wheels[0].brakeTorque = 0.01f;
			Wheels[0].motorTorque = 0;
			Wheels[1].brakeTorque = 0.01f;
			Wheels[1].motorTorque = 0;
			Wheels[2].brakeTorque = 0.01f;
			Wheels[3].brakeTorque = 0.01f;
		}
		Particlize(true, Power / 3);
		LastGasPower = Power;

		if (Power > 0 && BackLightsObj != null )
		{
			BackLightsObj.SetActive(false);
		}

	}
	/// <summary>
	/// Brake(0) does nothing. Rear brake torque stays set until the next Gas call clears it.
	/// </summary>
	public void Brake(float Power)
	{
		if (Power != 0)
		{
			foreach (var W in Wheels)
			{
				W.motorTorque = 0;
			}
			Wheels[2].brakeTorque = Power;
			Wheels[3].brakeTorque = Power;
			if(BackLightsObj!=null)
			BackLightsObj.SetActive(true);
		}
	}
	/// <summary>
	/// Yaw torque follows the steer direction and flips when the front wheel rolls backward.
	/// Anti-roll runs only through Turn, so only while a controller calls it.
	/// </summary>
	public void Turn(float Amount)
	{
		Wheels[0].steerAngle = Amount;
		Wheels[1].steerAngle = Amount;
		if(Wheels[0].rpm>0)
		{
			rigidbody.AddTorque(0, Amount * 1800 * Time.deltaTime, 0);
		}
		else
		{
			rigidbody.AddTorque(0, Amount * -1800 * Time.deltaTime, 0);
		}
		AntiRoller();
	}
	/// <summary>
	/// Wheel meshes sit at the contact point plus radius, with a ±0.02 sine jitter from position as
	/// road bumps; airborne wheels hang at full suspension. Drag restarts at 0.1 and gains 0.3 per
	/// wheel on a Dashlix-tagged surface, so two such wheels give 0.7.
	/// </summary>
	public void CalculateSuspension()
	{
		float Drag = 0.1f;
		for (int i = 0;i< 4;i++)
		{


			WCenter = Wheels[i].transform.TransformPoint(Wheels[i].center);

			if (Wheels[i].GetGroundHit(out Whit))
			{
				WheelObjects[i].transform.position = Whit.point + Wheels[i].transform.up * Wheels[i].radius;
				tmpSuspension = WheelObjects[i].transform.localPosition.y;
				tmpSuspension += Mathf.Sin((transform.position.x + transform.position.z) * 40)*0.02f;
				SuspensionVec.x=WheelObjects[i].transform.localPosition.x;
				SuspensionVec.y=tmpSuspension;
				SuspensionVec.z=WheelObjects[i].transform.localPosition.z;
				WheelObjects[i].transform.localPosition = SuspensionVec;
				if (Whit.collider.tag == "Dashlix")
				{
					Drag +=0.3f;



				}
			}
			else
			{

				WheelObjects[i].transform.position = WCenter - Wheels[i].transform.up * Wheels[i].suspensionDistance;
			}



			 
			
		}
		rigidbody.drag=Drag;
	}
	public void CalculateStoppedSuspension()
	{
		for (int i = 0; i < 4; i++)
		{


			WCenter = Wheels[i].transform.TransformPoint(Wheels[i].center);
			WheelObjects[i].transform.position = WCenter;

		}
	}
	public void WheelVisuals()
	{
		j = 0;
		foreach (var W in WheelObjects)
		{
			// Turns rpm into degrees this frame: rpm*2π/60 is radians per second and Rad2Deg
			// converts to degrees, so 60 rpm spins at 360 degrees per second.
			W.transform.Rotate(Vector3.right, -Wheels[j++].rpm * 2 * Mathf.PI / 60 * Time.deltaTime * Mathf.Rad2Deg, Space.Self);
		}
		for (int i = 0; i < 2; i++)
		{
			// CurrentSteer is shared by both front wheels and eased toward the steer angle at rate
			// 2 per second, once per wheel.
			CurrentSteer += (Wheels[i].steerAngle - CurrentSteer) * Time.deltaTime * 2;
			SteerVec.y = CurrentSteer;
			FrontWheels[i].transform.localEulerAngles = SteerVec;
		}
	}
	public void Lola()
	{
		// Forward change in local velocity since the last call drives a swing of LolaObj's yaw
		// between -20 and 0. At either limit the swing speed reverses and keeps 70 percent.
		Acceleration = transform.InverseTransformDirection(rigidbody.velocity) - OldVel;
		Speed += Acceleration.z * 30;
		rot -= Speed * Time.deltaTime * 10;
		LolaVec.y = rot;
		LolaObj.transform.localEulerAngles = LolaVec;
		if (rot < -20)
		{
			rot = -20;
			Speed *= -0.7f;
		}
		if (rot > 0)
		{
			rot = 0;
			Speed *= -0.7f;
		}
		OldVel = rigidbody.transform.InverseTransformDirection(rigidbody.velocity);
	}
	public void AntiRoller()
	{	
		if (Wheels[0].GetGroundHit(out Whit))
		{
			// Travel is the fraction of suspension the wheel hangs extended. An airborne wheel
			// keeps its last value.
			travelL = (-Wheels[0].transform.InverseTransformPoint(Whit.point).y - Wheels[0].radius) / Wheels[0].suspensionDistance;
		}
 
		if (Wheels[1].GetGroundHit(out Whit))
		{
			travelR = (-Wheels[1].transform.InverseTransformPoint(Whit.point).y - Wheels[1].radius) / Wheels[1].suspensionDistance;
		}
 
		// For example, travelL 0.6, travelR 0.4 and deltaTime 0.02 give 0.2*130000*0.02 = 520,
		// pushing the left wheel down and the right up.
		float antiRollForce = (travelL - travelR) * AntiRoll * Time.deltaTime;
 
		if (Wheels[0].GetGroundHit(out Whit))
		{
			rigidbody.AddForceAtPosition(Wheels[0].transform.up * -antiRollForce,
			                             Wheels[0].transform.position);
		}
 
		if (Wheels[1].GetGroundHit(out Whit))
		{
			rigidbody.AddForceAtPosition(Wheels[1].transform.up * antiRollForce,
			                             Wheels[1].transform.position);
		}
	}
	public void Taadol()
	{
		// With at most one wheel off the ground, angular speed is only capped at 2 radians per
		// second.
		if (CountWheelsInAir() <= 1)
		{
			if (rigidbody.angularVelocity.magnitude > 2)
			{
				rigidbody.angularVelocity = (rigidbody.angularVelocity.normalized * 2);
			}
			return;
		}
		// WorldUp is the point TadolDist straight above ObjDown. Force acts along ObjUp toward
		// ObjDown at a point shifted from ObjUp toward WorldUp, sized by ObjUp's distance from
		// WorldUp, so an upright car gets none.
		WorldUp = ObjDown.transform.position + TadolVec;
		ForcePoint = ObjUp.transform.position + (WorldUp - ObjUp.transform.position).normalized*TadolDist;
		ForceAmount = (WorldUp - ObjUp.transform.position).magnitude * EQForce * 60 *Time.deltaTime;
		ForceVector = (ObjDown.transform.position - ObjUp.transform.position).normalized*ForceAmount;
		rigidbody.AddForceAtPosition(ForceVector, ForcePoint);
	}
	public int CountWheelsInAir()
	{
		WheelCount = 0;
		foreach(var W in Wheels)
		{
			if (W.isGrounded == false)
				WheelCount++;
		}
		return WheelCount;
	}
	public void Particlize(bool OnOff, float Amount)
	{
		// Does nothing unless Dustify is set. Emission is only changed above the graphic level
		// threshold, while switching off always stops emission.
		if (!Dustify)
			return;

		if (OnOff)
		{
			foreach (var P in PSs)
			{
				if (GraphicManager.GraphicLevel > Statics.Lvl_CarWheelParticle)
				{
					P.enableEmission = true;
					P.emissionRate = Amount;
				}
			}
		}
		else
		{
			foreach (var P in PSs)
			{
				P.enableEmission = false;
			}
		}
	}

	void AddDrag()
	{
		// Steps drag up by 0.2 while below 1.
		if (rigidbody.drag < 1)
		{
			rigidbody.drag += 0.2f;
		}
	}
	void ReduceDrag()
	{
		
		if (rigidbody.drag > 0.2)
		{
			rigidbody.drag -= 0.2f;
		}
	}

}
