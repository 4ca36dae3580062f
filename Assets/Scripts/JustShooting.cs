/*
 * Runs an enemy that starts its burst cycle from Start after the inspector Delay, with no outside
 * trigger. Shoot toggles isFiring, which Update polls to fire at the Statics rate, playing the
 * gunshot on MPoint's AudioSource. Muzzlize turns toward the player and spawns a muzzle flash,
 * plus a bullet tracer at higher graphics levels. Update also plays a random voice clip every few
 * seconds, and CheckForDisable turns the object off once the camera has come close and then moved
 * away.
 */
using UnityEngine;
using System.Collections;

public class JustShooting : MonoBehaviour 
{
	public float Delay;
	GameObject LookTarget;
	public GameObject MPoint;
	float LastShootTime;
	bool isFiring;
	public AudioClip[] Audios;
	float TimeToSpeak;
	float MinimumDistToCam = 1000;
	float CurrentDistToCam = 1000;
	
	void Start () 
	{
		if (Random.Range(0,2) == 0)
		{
			transform.localScale = new Vector3(-1,1,1);
		}
		LookTarget = new GameObject();
		LookTarget.hideFlags = HideFlags.HideAndDontSave;
		
		StartCoroutine (Shoot());
		
		// The integer overload excludes the upper bound, so the first voice clip comes after 5 to
		// 12 whole seconds.
		TimeToSpeak = Time.time + Random.Range(5,13);
	}

	void Update () 
	{
		if (TimeToSpeak < Time.time)
		{
			// Later clips follow every 7 to 14 whole seconds.
			TimeToSpeak = Time.time + Random.Range(7,15);
			audio.clip = Audios[Random.Range(0,Audios.Length)];
			audio.Play();
		}
		if (isFiring && LastShootTime + Statics.ShootingFireRate < Time.time)
		{		
			Muzzlize();
			MPoint.audio.pitch = Random.Range(0.8f,1);
			MPoint.audio.volume = Random.Range(0.8f,1);
			MPoint.audio.Play();
		}
	}
	
	/// <summary>
	/// A shorter cycle: two bursts of 0.3–0.8 s with pauses of the same range, a third burst that
	/// brings the burst total to 2.4 s, then 1.9 s of reload; bursts of 0.4 and 0.7 s leave 1.3 s.
	/// </summary>
	IEnumerator Shoot ()
	{			
		yield return new WaitForSeconds(Delay);
		float TotalWait = 0;
		float CurrentWait = 0;
		while (enabled)
		{
 			CheckForDisable();
			TotalWait = 0;
			CurrentWait = Random.Range(0.3f, 0.8f);
			isFiring = true;
			animation.Play("Character_ShootGun");			
			TotalWait += CurrentWait;
			yield return new WaitForSeconds(CurrentWait);

			animation.Play("Character_IdleGun");
			isFiring = false;
			
			CheckForDisable();

			yield return new WaitForSeconds(Random.Range(0.3f, 0.8f));
			
			CurrentWait = Random.Range(0.3f, 0.8f);
			animation.Play("Character_ShootGun");
			isFiring = true;
			
			TotalWait += CurrentWait;
			yield return new WaitForSeconds(CurrentWait);
			
			CheckForDisable();
			
			animation.Play("Character_IdleGun");
			isFiring = false;
			
			yield return new WaitForSeconds(Random.Range(0.3f, 0.8f));
			
			CheckForDisable();
			
			CurrentWait = 2.4f - TotalWait;
			animation.Play("Character_ShootGun");
			isFiring = true;
			
			yield return new WaitForSeconds(CurrentWait);
			
			CheckForDisable();
			
			animation.Play("Character_ReloadGun");
			isFiring = false;
			
			yield return new WaitForSeconds(1.9f);
		}
	}
	
	void CheckForDisable()
	{
		CurrentDistToCam = Vector3.Distance(transform.position, Camera.main.transform.position);
		if (MinimumDistToCam > CurrentDistToCam)
		{
			MinimumDistToCam = CurrentDistToCam;
		}
		// The object turns off when the camera has been within 20 units and is now more than 6
		// units beyond its closest approach; a camera that bottomed out at 15 turns it off past
		// 21.
		if ((CurrentDistToCam - MinimumDistToCam) > 6 && MinimumDistToCam < 20)
		{
			gameObject.SetActive(false);
		}
	}
	
	void Muzzlize()
	{
		LookTarget.transform.position = new Vector3(MNGR.PlayerGObj.transform.position.x, transform.position.y , MNGR.PlayerGObj.transform.position.z);
		transform.LookAt(LookTarget.transform,transform.up);
		MNGR.PM.GetObject(PoolObj.Muzzle).GetComponent<Muzzle>().Init(MPoint.transform.position, 1);
		// A tracer appears only when GraphicLevel exceeds Lvl_BulletLine, and it ends at the
		// player's position shifted by up to 1 unit on each axis, so shots spread.
		if (GraphicManager.GraphicLevel > Statics.Lvl_BulletLine)
		{
			MNGR.PM.GetObject(PoolObj.BulletLine).GetComponent<BulletLine>().Init(MPoint.transform.position, MNGR.PlayerGObj.transform.position + new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),Random.Range(-1f,1f)));
		}
		LastShootTime = Time.time;
	}	

}
