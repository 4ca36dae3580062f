using UnityEngine;

// Dust and sparks where a bullet hits a wall
public class BulletMiniExplosion : PooledEffect {
	public void Init (Vector3 Point, Vector3 Normal) {
		transform.position = Point;
		transform.rotation = Quaternion.LookRotation(Normal);
		Show(1);
	}
}
