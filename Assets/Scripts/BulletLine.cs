using UnityEngine;

// A bullet's tracer: stretched from its start to its end, then fades out
public class BulletLine : MonoBehaviour {
	public bool isHit;
	public float FadeSpeed = 6;
	bool Waiting;
	Color C = new Color(1, 1, 1, 1);

	public void Init (Vector3 From, Vector3 To) {
		Vector3 Dir = To - From;
		transform.position = From;
		if (Dir != Vector3.zero)
			transform.rotation = Quaternion.LookRotation(Dir);
		transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, Dir.magnitude);
		// a zero-length line is stretched by its Bullet and fades once the Bullet hits
		Waiting = Dir == Vector3.zero;
		isHit = false;
		C.a = 1;
		renderer.material.color = C;
		gameObject.SetActive(true);
	}

	void Update () {
		if (Waiting && !isHit)
			return;
		C.a -= Time.deltaTime * FadeSpeed;
		renderer.material.color = C;
		if (C.a <= 0)
			gameObject.SetActive(false);
	}
}
