using UnityEngine;
using System.Collections;

// A pooled effect: shows itself and its particles, then switches off after a while
public class PooledEffect : MonoBehaviour {
	protected void Show (float Seconds) {
		gameObject.SetActive(true);
		foreach (ParticleSystem PS in GetComponentsInChildren<ParticleSystem>())
			PS.Play();
		StopAllCoroutines();
		StartCoroutine(Off(Seconds));
	}

	IEnumerator Off (float Delay) {
		yield return new WaitForSeconds(Delay);
		gameObject.SetActive(false);
	}
}
