using UnityEngine;

// An explosion's fire, smoke and sound
public class ExplosionVisual : PooledEffect {
	public void Init (Vector3 Pos) {
		transform.position = Pos;
		Show(3);
		if (audio)
			audio.Play();
	}
}
