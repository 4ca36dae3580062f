using UnityEngine;
using System.Collections;

// The Dushka the player mans: takes the camera after Delay, turns with the drag and fires while held
public class Tirbar : MonoBehaviour {
	public float Delay;
	public bool SetReady;
	public GameObject Pivot;
	public GameObject MuzzlePoint;
	public float MuzzleSize = 7;
	float LastShoot;
	bool HasCamera;

	void OnEnable () {
		StartCoroutine(GetReady());
	}

	IEnumerator GetReady () {
		yield return new WaitForSeconds(Delay);
		CameraManager.EnableTirbarMode();
		HasCamera = true;
		SetReady = true;
	}

	void OnDisable () {
		// switched off during its delay, it takes no camera
		StopAllCoroutines();
		SetReady = false;
		if (HasCamera)
			CameraManager.DisableTirbarMode();
		HasCamera = false;
	}

	void Update () {
		if (!SetReady)
			return;
		// the drag keeps the pitch in z for the camera's rig; the pivot's pitch is its x
		Pivot.transform.localEulerAngles = new Vector3(CameraAngler.VectorAngle.z, CameraAngler.VectorAngle.y, 0);
		if (InputManager.Button0 && LastShoot + Statics.ShootingFireRate < Time.time)
			Shoot();
	}

	void Shoot () {
		LastShoot = Time.time;
		PublicFunctions.ShootBullet(BulletType.Dushka, MuzzlePoint.transform.position, Pivot.transform.forward, gameObject, true);
		MNGR.PM.GetObject(PoolObj.Muzzle).GetComponent<Muzzle>().Init(MuzzlePoint.transform.position, MuzzleSize);
		audio.Play();
		CameraShaker.Shake(0.05f, transform.position);
	}

	// a touch drag in pixels to an aim change, as Lvl06_InputManager does it
	public static Vector3 CalcGunDrag (Vector3 Drag) {
		Drag /= Screen.height;
		Drag = Drag.normalized * Mathf.Min(Drag.magnitude, 0.05f);
		return Drag * Drag.magnitude * 1800 * -1.5f;
	}
}
