/*
 * Drives a standing enemy that fires in bursts once the static StartShooting flag is set, each
 * instance waiting its own random delay. The Shoot coroutine runs the burst cycle and toggles
 * isFiring, which Update polls to fire at the Statics rate with a muzzle flash and a gunshot on
 * the first AudioSource. Update also plays random voice clips on the second AudioSource.
 * CheckForDisable runs between burst steps and turns the object off once the camera has come close
 * and then moved away.
 */
using UnityEngine;
using System.Collections;

public class IdleShooting : MonoBehaviour 
{
	public float Delay;
	GameObject LookTarget;
	public GameObject MPoint;
	float LastShootTime;
	bool isFiring;
	public static bool StartShooting = false;
	bool StartedShooting;
	public AudioClip[] Audios;
	AudioSource[] ASs;
	public bool RandomizeRotation = true;
	
	float MinimumDistToCam = 1000;
	float CurrentDistToCam = 1000;
	
	void Start () 
	{
		ASs = GetComponents<AudioSource>();
		// Each instance clears the shared flag when it starts, so shooting begins only after other
		// code sets it again.
		StartShooting = false;
		if (Random.Range(0,2) == 0)
		{
			// Negative x scale mirrors the character in about half of the spawns.
			transform.localScale = new Vector3(-1,1,1);
		}
		if (RandomizeRotation)
		{
			transform.Rotate(0,Random.Range(0,360),0);
		}
		// Hidden helper that is not saved with the scene; Muzzlize places it level with the
		// shooter so LookAt turns the body only around the vertical.
		LookTarget = new GameObject();
		LookTarget.hideFlags = HideFlags.HideAndDontSave;
	}

	void Update () 
	{
		// StartedShooting makes the coroutine start once per instance, after a random 0–3 s delay
		// that staggers shooters.
		if (StartShooting && !StartedShooting)
		{
			Delay = Random.Range(0f,3f);
			StartedShooting = true;
			
			StartCoroutine (Shoot());
		}
		// While a burst is on, one shot fires each time ShootingFireRate has passed since
		// LastShootTime, which Muzzlize updates.
		if (isFiring && LastShootTime + Statics.ShootingFireRate < Time.time)
		{		
			Muzzlize();
			ASs[0].pitch = Random.Range(0.8f,1);
			ASs[0].volume = Random.Range(0.8f,1);
			ASs[0].Play();
		}
		// About a 0.2% chance per frame; at 60 frames per second that is roughly one voice clip
		// every 8 seconds.
		if (Random.Range(0f,1f) < 0.002f)
		{
			ASs[1].clip = Audios[Random.Range(0,Audios.Length)];
			ASs[1].pitch = Random.Range(0.6f,1.1f);
			ASs[1].volume = Random.Range(0.8f,1f);
			ASs[1].Play();
		}
	}
	
	/// <summary>
	/// Each loop has two bursts of 0.3–1 s with 0.3–1 s pauses after them, then a third burst of 3
	/// minus the first two, then 1.9 s of reload; bursts of 0.5 and 0.8 s leave 1.7 s for the
	/// third.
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
			CurrentWait = Random.Range(0.3f, 1);
			isFiring = true;
			animation.Play("Character_ShootGun");			
			TotalWait += CurrentWait;
			yield return new WaitForSeconds(CurrentWait);
			
			animation.Play("Character_IdleGun");
			isFiring = false;
			
			CheckForDisable();

			yield return new WaitForSeconds(Random.Range(0.3f, 1));
			
			CurrentWait = Random.Range(0.3f, 1);
			animation.Play("Character_ShootGun");
			isFiring = true;
			
			TotalWait += CurrentWait;
			yield return new WaitForSeconds(CurrentWait);
			
			CheckForDisable();
			
			animation.Play("Character_IdleGun");
			isFiring = false;
			
			yield return new WaitForSeconds(Random.Range(0.3f, 1));
			
			CheckForDisable();
			
			CurrentWait = 3 - TotalWait;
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
		// The closest camera distance seen so far is kept across calls and starts at 1000.
		CurrentDistToCam = Vector3.Distance(transform.position, Camera.main.transform.position);
		if (MinimumDistToCam > CurrentDistToCam)
		{
			MinimumDistToCam = CurrentDistToCam;
		}
		// If the camera got to 12 units and is now at 18.5, the gap of 6.5 is over 6 and 12 is
		// under 20, so the object turns off; the check runs only at the coroutine's steps.
		if ((CurrentDistToCam - MinimumDistToCam) > 6 && MinimumDistToCam < 20)
		{
			gameObject.SetActive(false);
		}
		if (gameObject.name == "Enemy_Shooting2")
		Debug.Log("CurrentDist=" + CurrentDistToCam + " Min:" + MinimumDistToCam);
	}
	
	void Muzzlize()
	{
		// Aims at the player's x and z but at the shooter's own height.
		LookTarget.transform.position = new Vector3(MNGR.PlayerGObj.transform.position.x, transform.position.y , MNGR.PlayerGObj.transform.position.z);
		transform.LookAt(LookTarget.transform,transform.up);
		MNGR.PM.GetObject(PoolObj.Muzzle).GetComponent<Muzzle>().Init(MPoint.transform.position, 1);
		
		LastShootTime = Time.time;
	}	
}
