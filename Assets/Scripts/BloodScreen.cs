using UnityEngine;

// Blood on the screen: the level set by Bloodify, or the player's lost life when that is more
public class BloodScreen : MonoBehaviour {
	float Level;
	Color C = new Color(1, 1, 1, 0);

	void Awake () {
		CameraManager.BloodS = this;
	}

	public void Bloodify (float Amount) {
		Level = Amount;
		Show(Level);
	}

	public void DirectBloodify () {
		Show(Mathf.Max(Level, 1 - MNGR.player.Life));
	}

	void Show (float Amount) {
		C.a = Amount;
		renderer.material.color = C;
	}
}
