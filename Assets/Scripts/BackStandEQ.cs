/*
 * Tilts Child by how far a trailing point lags behind this object, giving a sway that follows
 * movement; it needs a parent and Child set.
 */
using UnityEngine;

public class BackStandEQ : MonoBehaviour
{
	private Vector3 Speed;
	private Vector3 Acceleration;
	private float rot;
	private Vector3 OldVel;

	public GameObject Child;

	private Vector3 P = new Vector3();
	private Vector3 Accl;
	private Vector3 Delta;
	private Vector3 Vec;
	private float Zarib = 5;
	void Start()
		{
		}
	
	void Update()
		{
			Delta = transform.position - P;
			// P chases the position like a spring with gain Zarib, horizontally only, and loses 3
			// units of speed per second.
			Speed += Delta * Time.deltaTime*Zarib;
			Speed.y = 0;
			P += Time.deltaTime * Speed; 
			Speed -= Speed.normalized*Time.deltaTime*3;
			transform.up = (Vector3.up + transform.parent.up) / 2;
			Vec.x =-Delta.z*3 +transform.eulerAngles.x;
			Vec.y =transform.parent.eulerAngles.y;
			Vec.z = Delta.x*3 + transform.eulerAngles.z;
			Child.transform.eulerAngles = Vec;
		}
}
