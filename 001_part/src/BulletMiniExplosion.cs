using UnityEngine;
using System.Collections;

// Dust and sparks where a bullet hits a wall
public class BulletMiniExplosion : MonoBehaviour {
	public void Init (Vector3 Point, Vector3 Normal) {
		transform.position = Point;
		transform.rotation = Quaternion.LookRotation(Normal);
		gameObject.SetActive(true);
		foreach (ParticleSystem PS in GetComponentsInChildren<ParticleSystem>())
			PS.Play();
		StopAllCoroutines();
		StartCoroutine(Off(1));
	}

	IEnumerator Off (float Delay) {
		yield return new WaitForSeconds(Delay);
		gameObject.SetActive(false);
	}
}
