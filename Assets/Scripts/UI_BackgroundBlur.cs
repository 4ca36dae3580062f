using UnityEngine;

// Shows the copied screen behind the pause menu (the blur itself is a shader)
public class UI_BackgroundBlur : MonoBehaviour {
	public float Speed = 3;
	UITexture Txtr;

	void OnEnable () {
		Txtr = GetComponent<UITexture>();
		Txtr.alpha = 0;
	}

	void Update () {
		Txtr.alpha = Mathf.Min(1, Txtr.alpha + Time.unscaledDeltaTime * Speed);
		if (Txtr.alpha >= 1)
			enabled = false;
	}
}
