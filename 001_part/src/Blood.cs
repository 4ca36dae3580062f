using UnityEngine;
using System.Collections;

// A blood splash where a bullet hits
public class Blood : MonoBehaviour {
	public void Init (Vector3 Pos, Vector3 From, float Size) {
		transform.position = Pos;
		if (Pos != From)
			transform.rotation = Quaternion.LookRotation(Pos - From);
		transform.localScale = Vector3.one * Size;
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
