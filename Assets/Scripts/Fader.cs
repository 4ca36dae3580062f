using UnityEngine;
using System.Collections;

// A black overlay on the camera; fades run in unscaled time, so in slow motion too
public class Fader : MonoBehaviour {
	public float Speed = 1;
	float Target;
	Color C = new Color(0, 0, 0, 0);

	void Awake () {
		CameraManager.Fdr = this;
	}

	void Update () {
		C.a = Mathf.MoveTowards(C.a, Target, Time.unscaledDeltaTime * Speed);
		renderer.material.color = C;
	}

	public void FadeToBlack () {
		Target = 1;
	}

	public void FadeBack () {
		Target = 0;
	}

	// a short white flash
	public IEnumerator Shock () {
		C = new Color(1, 1, 1, 1);
		Target = 0;
		Speed = 4;
		while (C.a > 0)
			yield return null;
		C = new Color(0, 0, 0, 0);
		Speed = 1;
	}
}
