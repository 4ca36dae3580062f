using UnityEngine;

// Script used for camera green man, targets position will show where camera man will follow and keep distance to target.

public class FollowerGO : MonoBehaviour
{
	public float Height;
	public float Distance;
	public GameObject Targert;
	
	private Vector3 Vec;
	
	// Use this for initialization
	private void Start ()
	{
	
	}
	
	// Update is called once per frame
	private void LateUpdate ()
	{
		Vec = Targert.transform.position;
		Vec.y += Height;
		transform.position = Vec;
		Vector3 _DoForward = Quaternion.Euler(0,Targert.transform.eulerAngles.y,0)*Vector3.forward;
		transform.position -= _DoForward * Distance;		
	}
}
