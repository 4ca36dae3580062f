/*
 * Runs a list of States as a state machine driven by AnimObj. A transition either plays the
 * current state's ExitAnim and jumps to ExitID when CanExit is true, or jumps to NextID and plays
 * that state's Anim. After either step, the resulting state's SetParams is applied. Player hand
 * animations for the new state play now or after a delay. Delayed ones can move the hands under a
 * PosToGo object and later bring them and the camera back. Awake registers this instance as
 * CameraManager.Sttr.
 */
using UnityEngine;
using System.Collections;

public class Stater : MonoBehaviour {

	public State[] States;

	public int CurrentState = 0;
	/// <summary>
	/// Shared static; Start resets it to 0, and KnifeManager sets it to 1 so only forced calls
	/// pass.
	/// </summary>
	public static int Mode = 0;
	public Animation AnimObj;

	public LorlatixAnimator GAnim;

	public GameObject Ang;

	public GameObject Cam;
	public GameObject PlyrCamera;
	public GameObject FPSCameraContainer;
	public static GameObject MainCameraAnimator;

	public bool AnimatePlayer = true;
	bool HandsAreOut = false;
	void Awake()
	{
		CameraManager.Sttr = this;
		MainCameraAnimator = PlyrCamera;
	}
	void Start () {
		Mode = 0;
		States[CurrentState].SetParams();
		ManageState(true);
	}

	void TimeDebugger()
	{
		Debug.Log(Time.time);
	}
	
	public void ManageState(bool forceChange )
	{
		// Ignored when disabled, when Mode is not 0 and the call isn't forced, while AnimObj is
		// still playing, or when CurrentState is past the end.
		if(!this.enabled || (Mode !=0 && !forceChange) || AnimObj.isPlaying || CurrentState >= States.Length)
		{
			Debug.Log("AnimObj.isPlaying=" + AnimObj.isPlaying + " " + Stater.Mode);
			return;
		}
		if(States[CurrentState].CanExit())
		{
			// The exit clip comes from the state being left, while the NextID branch plays the
			// clip of the state being entered.
			AnimObj.clip = States[CurrentState].ExitAnim;
			AnimObj.Play();
			CurrentState = States[CurrentState].ExitID;

			if(AnimatePlayer)
				PlayerAnimation(States[CurrentState].PlayerAnims);

		}
		else if(States[CurrentState].NextID != -99)
		{
			CurrentState = States[CurrentState].NextID;
			AnimObj.clip = States[CurrentState].Anim;
			AnimObj.Play();

			if(AnimatePlayer)
				PlayerAnimation(States[CurrentState].PlayerAnims);

		}

		States[CurrentState].SetParams();

	}
	/// <summary>
	/// Same transition as ManageState but without its guard, so it runs regardless of Mode, enabled
	/// or a playing animation.
	/// </summary>
	public void SkipState()
	{
		if(States[CurrentState].CanExit())
		{
			AnimObj.clip = States[CurrentState].ExitAnim;
			AnimObj.Play();
			CurrentState = States[CurrentState].ExitID;
			
			if(AnimatePlayer)
				PlayerAnimation(States[CurrentState].PlayerAnims);
			
		}
		else if(States[CurrentState].NextID != -99)
		{
			CurrentState = States[CurrentState].NextID;
			AnimObj.clip = States[CurrentState].Anim;
			AnimObj.Play();
			
			if(AnimatePlayer)
				PlayerAnimation(States[CurrentState].PlayerAnims);
			
		}
		
		States[CurrentState].SetParams();
	}
	
	public void Pause()
	{
		// Speed 0 on every AnimationState freezes playback; Play sets speed back to 1.
		foreach(AnimationState anim in AnimObj.animation)
		{
			anim.speed = 0;
		}
	}
	public void Play()
	{
		foreach(AnimationState anim in AnimObj.animation)
		{
			anim.speed = 1;
		}
	}

	void PlayerAnimation(PlayerAnimation[] PA)
	{
		// While reloading, all of the new state's player animations are dropped, including delayed
		// ones.
		if(PlayerShooting.isReloading)
		{
			Debug.LogError("Is Reloading");
			return;
		}

			foreach(PlayerAnimation p in PA)
			{
				if(p.Delay > 0.0f)
				{
					StartCoroutine(PlayDelayed(p));
				}
				else
				{
					PlayerHands.main.Play(p.Anim.name);
				}
			}

	}
	IEnumerator PlayDelayed(PlayerAnimation PA)
	{
		yield return new WaitForSeconds(PA.Delay);
		Debug.Log(PA.Anim.name);
		PlayerHands.main.Play(PA.Anim.name);
		
		if(PA.Audio)
		{
			Camera.main.audio.clip = PA.Audio;
			if(PA.AudioDelay > 0.0f)
			{
				StartCoroutine(PlayAudioDelayed(PA.AudioDelay));
			}
			else
			{
				Camera.main.audio.Play();
			}
		}
		
		// With a PosToGo the hands move out; without one, hands that are out are brought back
		// after the frame ends.
		if(PA.PosToGo != null)
		{
			ManageCameraAndHands(PA.Anim,PA.PosToGo);
		}
		else if(HandsAreOut)
		{
			yield return new WaitForEndOfFrame();
			StartCoroutine(BringBackHands());
		}
	}
	IEnumerator PlayAudioDelayed(float Delay)
	{
		yield return new WaitForSeconds(Delay);
		Camera.main.audio.Play();

	}
	
	/// <summary>
	/// Cam goes under the camera animator, Ang is reset under Pos, and CameraAngler is stopped
	/// until BringBackHands.
	/// </summary>
	void ManageCameraAndHands(AnimationClip AC,GameObject Pos)
	{
		Cam.transform.parent = MainCameraAnimator.transform;
		Ang.transform.parent = Pos.transform;
		
		Ang.transform.localPosition = Vector3.zero;
		Ang.transform.localEulerAngles = new Vector3(0.0f,0.0f,0.0f);
		
		CameraAngler.Work = false; 
		HandsAreOut = true;

	}
	
	/// <summary>
	/// Ang goes back first. After the frame ends, Cam returns to FPSCameraContainer at yaw 270 and
	/// CameraAngler resumes.
	/// </summary>
	IEnumerator BringBackHands()
	{
		
		Ang.transform.parent = MainCameraAnimator.transform;
		Ang.transform.localPosition = Vector3.zero;
		Ang.transform.localEulerAngles = new Vector3(0.0f,0.0f,0.0f);
		
		yield return new WaitForEndOfFrame();
		
		Cam.transform.parent = FPSCameraContainer.transform;
		Cam.transform.localPosition = Vector3.zero;
		Cam.transform.localEulerAngles = new Vector3(0.0f,270.0f,0.0f);
		CameraAngler.Work = true;
		HandsAreOut = false;
		
	}
	
	
	
}
