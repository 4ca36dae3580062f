/*
 * While this component is enabled, the Shoot coroutine switches isFiring on and off in cycles of
 * three bursts, picking a fresh target before each burst. Update fires one bullet per
 * ShootingFireRate interval while the flag is on and a target exists.
 */
using UnityEngine;
using System.Collections;

// A character riding in a car shoots in bursts while enabled
public class OnCarShooting : MonoBehaviour {
	public GameObject MPoint;
	GameObject CurrentEnemy;
	bool isFiring;
	float LastShootTime;

	void OnEnable () {
		StartCoroutine(Shoot());
	}

	void OnDisable () {
		isFiring = false;
		StopAllCoroutines();
	}

	void Update () {
		// The CurrentEnemy check also stops firing when SetEnemy found no enemies to pick.
		if (isFiring && CurrentEnemy && LastShootTime + Statics.ShootingFireRate < Time.time)
			Fire();
	}

	// a friend shoots at an enemy, an enemy at the player's car
	void SetEnemy () {
		if (GetComponent<CharacterPublics>().isEnemy)
			CurrentEnemy = MNGR.PlayerGObj;
		else if (MNGR.Enemies.Count > 0)
			CurrentEnemy = MNGR.Enemies[Random.Range(0, MNGR.Enemies.Count)].gameObject;
		else
			CurrentEnemy = null;
	}

	void Fire () {
		LastShootTime = Time.time;
		MNGR.PM.GetObject(PoolObj.Muzzle).GetComponent<Muzzle>().Init(MPoint.transform.position, 1);
		PublicFunctions.ShootBullet(BulletType.AK47, MPoint.transform.position, CurrentEnemy.transform.position - MPoint.transform.position, gameObject, false);
	}

	IEnumerator Shoot () {
		while (enabled)
		{
			float TotalWait = 0;
			for (int i = 0; i < 3; i++)
			{
				SetEnemy();
				// The first two bursts last 0.3 to 0.8 s each, and the third fills the cycle's
				// firing time to 2.4 s. For example, 0.5 + 0.7 leaves a third burst of 1.2 s, and
				// the third always lasts 0.8 to 1.8 s.
				float CurrentWait = i < 2 ? Random.Range(0.3f, 0.8f) : 2.4f - TotalWait;
				TotalWait += CurrentWait;
				isFiring = true;
				yield return new WaitForSeconds(CurrentWait);
				isFiring = false;
				yield return new WaitForSeconds(i < 2 ? Random.Range(0.3f, 0.8f) : 1.9f);
			}
		}
	}
}
