/*
 * Jitters this object's local position, and its rotation at 70 times the scale, by random values
 * within ±Amount each frame, with Amount falling by one per second down to zero. Amount is static,
 * so Shake drives every shaker at once and can only raise the current strength.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
	private static float Amount;
	private Vector3 Vec;
	private Vector3 CurrentPos = new Vector3();

	// Use this for initialization
	private void Start ()
	{
	}
	
	// Update is called once per frame
	private void Update ()
	{
		Vec.x = Random.Range(-Amount,Amount);
		Vec.y = Random.Range(-Amount,Amount);
		Vec.z = Random.Range(-Amount,Amount);
		transform.localPosition = CurrentPos + Vec;
		
		Vec.x = Random.Range(-Amount, Amount);
		Vec.y = Random.Range(-Amount, Amount);
		Vec.z = Random.Range(-Amount, Amount);
		transform.localEulerAngles = Vec * 70.0f;

		Amount -= Time.deltaTime;
		if (Amount < 0) Amount = 0;
	}

	public static void Shake (float ForceAmount, Vector3 ShakeSourcePos)
	{
		float Distance = Vector3.Distance(Camera.main.transform.position, ShakeSourcePos);
		// Strength drops by 1 per 200 units of distance: a force of 0.3 from 20 units away gives
		// 0.2, and a distant source gives a value that Max ignores.
		Amount = Mathf.Max(Amount, ForceAmount - (Distance/200));	
	}
}
