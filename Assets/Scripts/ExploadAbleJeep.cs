/*
 * Enemy jeep that counts itself in Lvl08_EnemyCArsManager.Actives while alive and deactivates
 * itself when more than 80 from the player. Bullet hits drain Life. At zero it explodes: the car
 * switches off, driver and shooter die, wheel meshes are thrown and the jeep deactivates at frame
 * end.
 */
using UnityEngine;
using System.Collections;

public class ExploadAbleJeep : MonoBehaviour
{
	CarPublics CP;
	public float Life=15;
	public CharacterPublics Driver;
	public CharacterPublics Shooter;
	bool Exploded;
	// Use this for initialization
	void Start ()
	{
		Shooter.NotShotable = true;
		Lvl08_EnemyCArsManager.Actives++;
		Shooter.NotShotable = true;
		CP = GetComponent<CarPublics> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Vector3.Distance(transform.position, MNGR.PlayerGObj.transform.position)>80)
		{
			Lvl08_EnemyCArsManager.Actives--;
			gameObject.SetActive(false);
		}
	}

	public void OnBulletHit(float BulletDamage, Vector3 P, GameObject Shooter)
	{
		PublicFunctions.BulletHitParticlize(P);
		
		// Every hit removes the same fixed amount whatever BulletDamage is, so the number of hits
		// to destroy it is Life divided by that amount.
		Life -= Statics.ExploadAbleJeepDushkaLifeReduction;

		if (Life <= 0)
		{
			Explode();
		}
	}

	public void Explode()
	{
		// hits that come before the jeep is gone at the frame's end blow it up only once
		if (Exploded) return;
		Exploded = true;
		Lvl08_EnemyCArsManager.Actives--;
		PublicFunctions.CreateExplosionVisuals(transform.position);
		CP.SwitchOnOff = false;
		Driver.OnDeath(52);
		Shooter.OnDeath(52);
		foreach(var W in CP.WheelObjects)
		{
			W.GetComponent<ThrowWheel>().enabled = true;
		}
		foreach(var W in CP.Wheels)
		{
			W.enabled = false;
		}
		StartCoroutine(DisableCar());
	}
	IEnumerator DisableCar()
	{
		yield return new WaitForEndOfFrame();
		gameObject.SetActive(false);
	}
}
