using UnityEngine;

// This script angles camera with given criterias (in scene)

public class CameraAngler : MonoBehaviour
{
	public static Vector3 VectorAngle = new Vector3(0,0,0);
	public static bool Work = true;

	public static bool PlayerIsShooting = false;

	public static float CameraYLimit;
	public static float CameraXLimit;

	// Use this for initialization
	private void Start ()
	{
	
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (Work)
		{
			VectorAngle = LimitCam(VectorAngle);
			transform.localEulerAngles = VectorAngle;	
		}
	}

	// Limit angles of the camera
	private Vector3 LimitCam (Vector3 Angle)
	{
		if (Angle.y > CameraYLimit) 
		{
			Angle.y = CameraYLimit;
		}		
		if (Angle.y < -CameraYLimit) 
		{
			Angle.y = -CameraYLimit;
		}
		
		if (Angle.z > CameraXLimit) 
		{
			Angle.z = CameraXLimit;
		}

		if (Angle.z < -CameraXLimit) 
		{
			Angle.z = -CameraXLimit;
		}
		
		return Angle;
	}
}
