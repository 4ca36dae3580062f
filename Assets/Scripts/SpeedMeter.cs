/*
 * Rotates the needle from 90 degrees at rest to -90 at speed 13.5, so speed 6.75 points at 0.
 */
using UnityEngine;

public class SpeedMeter : MonoBehaviour
{

	Vector3 UISpeedRot;
	public GameObject UISpeedMeter;
	void Start()
	{
		UISpeedRot = new Vector3(0, 0, 90);
	}

	void Update()
	{
		UISpeedRot.z = 90 - (rigidbody.velocity.magnitude / 13.5f) * 180;
		UISpeedMeter.transform.localEulerAngles = UISpeedRot;
	}
}
