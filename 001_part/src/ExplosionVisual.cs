using UnityEngine;
using System.Collections;

// An explosion's fire, smoke and sound
public class ExplosionVisual : MonoBehaviour {
	public void Init (Vector3 Pos) {
		transform.position = Pos;
		gameObject.SetActive(true);
		foreach (ParticleSystem PS in GetComponentsInChildren<ParticleSystem>())
			PS.Play();
		if (audio)
			audio.Play();
		StopAllCoroutines();
		StartCoroutine(Off(3));
	}

	IEnumerator Off (float Delay) {
		yield return new WaitForSeconds(Delay);
		gameObject.SetActive(false);
	}
}
