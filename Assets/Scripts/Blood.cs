using UnityEngine;

// A blood splash where a bullet hits
public class Blood : PooledEffect {
	public void Init (Vector3 Pos, Vector3 From, float Size) {
		transform.position = Pos;
		if (Pos != From)
			transform.rotation = Quaternion.LookRotation(Pos - From);
		transform.localScale = Vector3.one * Size;
		Show(1);
	}
}
