/*
 * Starts this object's animation after Delay seconds. If the player clicks while it plays past 0.5
 * s, the knife is grabbed: hand animation, Mode 1, sun moved, screen bloodied and knife hidden.
 * After 3.3 s the Stater is forced to advance. If the animation ends without a click, the game is
 * over. CanExit reports whether the grab happened.
 */
using UnityEngine;
using System.Collections;

public class KnifeManager : MonoBehaviour {
	
	
	public GameObject KnifeOBj;
	public float Delay = 8.0f;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	private bool hasPlayed;
	
	private bool isTaken;
	
	private bool playedAnimation;
	// Update is called once per frame
	void Update () {
		// The delayed start runs once, on the first Update.
		if(!hasPlayed)
		{
			hasPlayed = true;
			StartCoroutine(PlayAnimationDelayed());

		}
		
		if(animation[animation.clip.name].time > 0.5 && animation.isPlaying && Input.GetMouseButtonDown(0))
		{
			PlayerHands.main.Play("Player_GrabKnife");
			isTaken = true;
			PlayerHands.main.SetHandObj(0);
			// With Mode not 0, Stater.ManageState ignores calls that aren't forced, which is why
			// ChangeState passes true.
			Stater.Mode = 1;
			StartCoroutine(ChangeState());
			SunMover.Move(new Vector3(-0.88f,1.19f,-2.13f),0.15f);
			this.enabled = false;
			KnifeOBj.SetActive(false);
			CameraManager.BloodifyScreen(0.3f);
			CameraManager.LoseText = Strings.GetString(28,100);
			
		}
		else if(playedAnimation && !animation.isPlaying)
		{
			// Reached only after the delayed animation has started and then stopped without a
			// grab.
			CameraManager.GameOver(Strings.GetString(3,100));
			this.enabled = false;
		}
	}
	
	public bool CanExit(){return isTaken;}
	
	IEnumerator PlayAnimationDelayed()
	{
		yield return new WaitForSeconds(Delay);
		playedAnimation = true;
		animation.Play();
	}
	
	IEnumerator ChangeState()
	{
		yield return new WaitForSeconds(3.3f);
		CameraManager.Sttr.ManageState(true);
	}
}
