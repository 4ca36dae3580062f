/*
 * Flings the object outward from Center with random speed and upward lift, spins it, pulls it down
 * by 5 per second, and deactivates it below height -3.
 */
using UnityEngine;

public class ThrowWheel : MonoBehaviour
{
	private Vector3 Speed;
	public Transform Center;
	// Use this for initialization
	void Start()
	{
		// Unparenting lets the wheel move apart from the car.
		transform.parent = null;
		Speed = (transform.position - Center.position).normalized;
		Speed *= Random.Range(2f, 10f);
		Speed.y += Random.Range(2, 10);
	}

	// Update is called once per frame
	void Update()
	{
		transform.position += Speed * Time.deltaTime*2;
		transform.localEulerAngles += Speed * 3;
		Speed.y -= Time.deltaTime*5;
		if (transform.position.y <= -3)
			gameObject.SetActive(false);
	}
}
