/*
 * Once at start, finds two random ground points within 10 units of the player using downward
 * raycasts against the Ground layer. It then moves the particle system from the first point toward
 * the second in ten steps 0.03 s apart, turning emission off and on around each move, and stops
 * emission at the end.
 */
using UnityEngine;
using System.Collections;

public class GroundTerror : MonoBehaviour {
	public GameObject Player;
	public ParticleSystem PS;
	private Vector3 startPoint,finishPoint;
	RaycastHit Hit;
	private LayerMask GroundMask;
	// Use this for initialization
	void Start () {
		GroundMask = 1<<LayerMask.NameToLayer("Ground");
		StartCoroutine(Terror());
	}
	
	IEnumerator Terror()
	{
		// The first ray starts at height 5 and is 5.5 long, while the second starts 2 above the
		// player; both only hit the Ground layer.
		Physics.Raycast(new Vector3(Player.transform.position.x + Random.Range(-10.0f,10.0f),5.0f,Player.transform.position.z + Random.Range(-10.0f,10.0f)),-Vector3.up,out Hit,5.5f,GroundMask);
		startPoint = Hit.point;
		Physics.Raycast(new Vector3(Player.transform.position.x + Random.Range(-10.0f,10.0f),Player.transform.position.y + 2.0f,Player.transform.position.z + Random.Range(-10.0f,10.0f)),-Vector3.up,out Hit,5.5f,GroundMask);
		finishPoint = Hit.point;
		Vector3 Dir = finishPoint - startPoint;
		float Distance = Dir.magnitude;
		Dir = Dir.normalized;
		for(int i = 0;i < 10;i++)
		{
			PS.enableEmission = false;
			// i runs 0–9, so the last position is 9/10 of the way and finishPoint itself is never
			// reached.
			PS.transform.position = startPoint + i*(Distance/10.0f)*Dir;
			PS.enableEmission = true;
			yield return new WaitForSeconds(0.03f);
		}
		PS.enableEmission = false;
	}
}
