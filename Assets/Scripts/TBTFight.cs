/*
 * Runs a hand-to-hand fight with one enemy, driven by touch holds and swipes and a state machine
 * in Stt. OnEnable makes a child camera anchor in front of the enemy and switches the camera to
 * it. Each Update turns touches into hold flags and a swipe code, then advances Stt: in Idle the
 * player's swipes land hits and the enemy attacks at random; in a hit state the player must hold
 * the opposite side in time or take damage; in a hold state swipes on the free side land hits
 * until the hold ends. When Life reaches zero the Dead state plays the death, restores the camera
 * and disables the component. Most steps do nothing while time is slowed.
 */
using UnityEngine;
public class TBTFight : MonoBehaviour 
{
	public GameObject KillerT;
	public float HoldTime = 3;
	public int Life = 8;
	public bool RagdollOnDeadth;
	Vector2 LFingerDownPos;
	Vector2 RFingerDownPos;
	Vector2 LFingerLastPos;
	Vector2 RFingerLastPos;
	Vector2 FingerDeltaPos;
	float HisLastAttackT;
	float HoldT;
	float HitCount;
	LorlatixAnimator GAnim;
	bool IsLHold;
	bool IsRHold;
	bool IsRHoldReleased;
	string lastHolding = "";
	string IsAttack = "";
	Vector2 DragVec;
	/// <summary>
	/// Indexed by finger id: x and y hold where the touch began and z when it began; z is pushed
	/// back 10 s once a swipe counts, so the same drag cannot count twice.
	/// </summary>
	Vector4[] FingersInfo = new Vector4[10];
	/// <summary>
	/// Moves shorter than a fifth of the screen height count as holds; on a 1080-pixel-high screen
	/// that is 216 pixels, by integer division.
	/// </summary>
	float DragPixelDist = Screen.height / 5;
	bool SlowedDownTime;
	/// <summary>
	/// A drag counts as a swipe only if it passes DragPixelDist within 1 second of the touch
	/// starting.
	/// </summary>
	float AttackMaxDur = 1;
	TBTState Stt;
	float TimeToSpeak;
	CharacterPublics CP;
	
	enum TBTState
	{
		Idle,
		HitRight,
		HitLeft,
		HoldRight,
		HoldLeft,
		Dead
	}
	
	void OnEnable () 
	{		
		GameObject TBTreference = new GameObject("OOO");
		// The anchor sits 1.451 up and 0.99 forward, turned 270 degrees around y, and is parented
		// so it moves with the enemy.
		TBTreference.transform.position = transform.position + new Vector3(0,1.451f,0) + transform.forward * 0.99f;
		TBTreference.transform.parent = transform;
		TBTreference.transform.localEulerAngles = new Vector3(0,270,0);
		
		CameraManager.EnableTBT(TBTreference.transform.position, TBTreference.transform.rotation);
		GAnim = GetComponent<LorlatixAnimator>();
		GAnim.Play("Character_TBT_Idle1");
		
		GoIdle();
	
		PlayerHands.main.Play("Player_HandsOut_Action");
	}
	
	void Start()
	{
		CP = GetComponent<CharacterPublics>();
	}
	
	void Update () 
	{
		// While slow motion runs, input and states are not updated at all.
		if (Time.timeScale < 1)
		{
			return;
		}
		if (TimeToSpeak < Time.time)
		{
			TimeToSpeak = Time.time + Random.Range(3,7);
			CP.Talk(CP.Audios[Random.Range(0,CP.Audios.Length)]);
		}
		
		
		// The hold flags are rebuilt every frame, but a swipe code stays in IsAttack until a state
		// uses it up.
		IsRHold = false;
		IsLHold = false;
		foreach (Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Began)
			{
				FingersInfo[t.fingerId].x = t.position.x;
				FingersInfo[t.fingerId].y = t.position.y;
				FingersInfo[t.fingerId].z = Time.time;
			}
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				continue;
			DragVec = t.position - new Vector2(FingersInfo[t.fingerId].x, FingersInfo[t.fingerId].y);
			// The side comes from where the touch began, not where the finger is now.
			if (FingersInfo[t.fingerId].x > Screen.width / 2)
			{
				if (DragVec.magnitude < DragPixelDist)
				{
					IsRHold = true;
				}
				else
				{
					if ((Time.time - FingersInfo[t.fingerId].z) < AttackMaxDur)
					{
						FingersInfo[t.fingerId].z -= 10;
						IsAttack = "R";
						// The code is the side letter, then that letter again when the vertical
						// move is under 0.7 × DragPixelDist, "D" when the finger ended higher, or
						// "T" when it ended lower; a right-side drag with a 50-pixel vertical move
						// against 151.2 gives "RR".
						if (Mathf.Abs(t.position.y - FingersInfo[t.fingerId].y) < DragPixelDist * 0.7d)
						{
							IsAttack+= "R";
						}
						else if (t.position.y > FingersInfo[t.fingerId].y)
						{
							IsAttack+= "D";
						}
						else
						{
							IsAttack+= "T";
						}
						
					}
				}
			}
			else
			{
				if (DragVec.magnitude < DragPixelDist)
				{
					IsLHold = true;
				}
				else
				{
					if ((Time.time - FingersInfo[t.fingerId].z) < AttackMaxDur)
					{
						FingersInfo[t.fingerId].z -= 10;
						IsAttack = "L";
						if (Mathf.Abs(t.position.y - FingersInfo[t.fingerId].y) < DragPixelDist * 0.7d)
						{
							IsAttack+= "L";
						}
						else if (t.position.y > FingersInfo[t.fingerId].y)
						{
							IsAttack+= "D";
						}
						else
						{
							IsAttack+= "T";
						}
					}
				}
			}
		}
		
		switch (Stt)
		{
			case (TBTState.Idle):
			{
				// A swipe lands only while the player's hands are idle or in the ready pose, and
				// picks the hands animation by its code, such as Player_TBT_RD.
				if (IsAttack != "" && (!PlayerHands.main.animation.isPlaying || PlayerHands.main.animation.IsPlaying("Player_HandsOut_Action") || PlayerHands.main.animation.IsPlaying("Player_HandsOut")))
				{
					PlayerHands.main.Play("Player_TBT_" + IsAttack);
					PlayerHands.main.PlayQueued("Player_HandsOut_Action");
					IsAttack = "";
					GetHit();
					if (Stt != TBTState.Dead)
						GoIdle();
				}
				// The random is drawn again each frame, so the chance of an attack per frame is
				// the seconds since the last attack over 40; two seconds after one it is 5% per
				// frame.
				if (HisLastAttackT + Random.Range(0f,40f) <= Time.time)
				{
					Hit();
				}
				break;
			}
			case (TBTState.HitLeft):
			{
				// Time is slowed once per swing, 0.13 s into the animation.
				if (!SlowedDownTime && animation["Character_TBT_HitLeftHand"].time > 0.13f)
				{
					TimeManager.main.SlowDown(0.5f,0.1f);
					SlowedDownTime = true;
				}
				// Holding the opposite side before 0.5 s of animation blocks into a hold; past 0.5
				// s the blow lands for 0.35 damage, shakes the screen and returns to Idle; in
				// between, nothing happens.
				if (animation["Character_TBT_HitLeftHand"].time < 0.5f && IsRHold)
				{
					Stt = TBTState.HoldLeft;
					SlowedDownTime = false;
				}
				else 
				{	
					if (animation["Character_TBT_HitLeftHand"].time > 0.5f)
					{
						PlayerHands.main.Play("Player_GetHit" + Random.Range(1,3));
						PlayerHands.main.PlayQueued("Player_HandsOut_Action");
						MNGR.player.Damage(0.35f,KillerT);
						CameraManager.ShockScreen();
						GoIdle();
					}
				}
				break;	
			}
			case (TBTState.HitRight):
			{
				if (!SlowedDownTime && animation["Character_TBT_HitRightHand"].time > 0.13f)
				{
					TimeManager.main.SlowDown(0.5f,0.1f);
					SlowedDownTime = true;
				}
				if (animation["Character_TBT_HitRightHand"].time < 0.5f && IsLHold)
				{
					Stt = TBTState.HoldRight;
					SlowedDownTime = false;
				}
				else 
				{	
					if (animation["Character_TBT_HitRightHand"].time > 0.5f)
					{
						PlayerHands.main.Play("Player_GetHit" + Random.Range(1,3));
						PlayerHands.main.PlayQueued("Player_HandsOut_Action");
						MNGR.player.Damage(0.35f,KillerT);
						CameraManager.ShockScreen();
						GoIdle();
					}
				}
				break;	
			}
			case (TBTState.HoldLeft):
			{
				// The hold lasts while the player keeps holding and less than HoldTime has passed
				// since the attack.
				if (IsRHold && HisLastAttackT + HoldTime > Time.time)
				{
					GAnim.Play("Character_TBT_HoldLeftHand");
					PlayHolding("Player_TBT_HoldRight");
				}
				else if (HisLastAttackT + HoldTime > Time.time)
				{
					PlayerHands.main.Play("Player_HandsOut_Action");
					lastHolding = "";
					GoIdle();
					Hit();
				}
				else 
				{
					GAnim.Play("Character_TBT_ReleaseLeftHand");
					PlayerHands.main.Play("Player_HandsOut_Action");
					lastHolding = "";
					HisLastAttackT = Time.time;
					GoIdle();
				}
				// Checked after the state branches, so a left-side swipe can still land in the
				// same frame that the hold ends.
				if (IsAttack.Length > 0 && IsAttack.Substring(0,1) == "L")
				{
					GetHitWhileHolding(false);
				}
				break;
			}
			case (TBTState.HoldRight):
			{
				if (IsLHold && HisLastAttackT + HoldTime > Time.time)
				{
					GAnim.Play("Character_TBT_HoldRightHand");
					PlayHolding("Player_TBT_HoldLeft");
				}
				else if (HisLastAttackT + HoldTime > Time.time)
				{
					PlayerHands.main.Play("Player_HandsOut_Action");
					lastHolding = "";
					GoIdle();
					Hit();
				}
				else 
				{
					GAnim.Play("Character_TBT_ReleaseRightHand");
					PlayerHands.main.Play("Player_HandsOut_Action");
					lastHolding = "";
					HisLastAttackT = Time.time;
					GoIdle();
				}
				if (IsAttack.Length > 0 && IsAttack.Substring(0,1) == "R")
				{
					Debug.Log(IsAttack);
					GetHitWhileHolding(true);
				}
				break;
			}
			case (TBTState.Dead):
			{
				// Stops the death steps from running again in a later frame.
				if (!enabled)
					return;
				
				if (RagdollOnDeadth)
					StartCoroutine(CP.RagDollIt(100));
				else
					GAnim.Play("Character_TBT_Die");
				CP.SetStt(CharStt.Dead);
				MNGR.player.Talk(Player.PlayerVoice.Kill);
				TimeManager.main.SlowDown(0.3f, 1);
				CameraManager.DisableTBT();
				enabled = false;
				break;
			}
		}
		// The hit streak fades by 0.01 per frame; since GetHit adds 1.02 and a hard hit needs 3,
		// three hits reach it only if about 6 frames or fewer span them.
		HitCount -= 0.01f;
	}
	
	
	void PlayHolding(string anim)
	{
		if (Time.timeScale < 1)
		{
			return;
		}
		// Stops the same hold animation from restarting every frame.
		if (lastHolding == anim)
		{
			return;
		}
		PlayerHands.main.Play(anim);
		lastHolding = anim;
	}
	
	string RandomString (string[] Choices)
	{
		// The integer overload excludes the upper bound, so the index always lies in the array; an
		// empty array throws.
		return Choices[Random.Range(0,Choices.Length)];
	}
	
	void GoIdle ()
	{
		if (Time.timeScale < 1)
		{
			return;
		}
		SlowedDownTime = false;
		Stt = TBTState.Idle;
		if (Random.Range(0,2) == 0)
			GAnim.PlayQeueued("Character_TBT_Idle1");
		else
			GAnim.PlayQeueued("Character_TBT_Idle2");
	}
	
	void Hit()
	{
		if (Time.timeScale < 1)
		{
			return;
		}
		// This time stamp drives both the random timing of the next attack and the hold window.
		HisLastAttackT = Time.time;
		if (Random.Range(0,2) == 0)
		{
			GAnim.Play("Character_TBT_HitRightHand");
			Stt = TBTState.HitRight;
		}
		else
		{
			GAnim.Play("Character_TBT_HitLeftHand");
			Stt = TBTState.HitLeft;
		}
	}
	
	void GetHit()
	{
		if (Time.timeScale < 1)
		{
			return;
		}
		// A streak that has faded below zero starts again from zero.
		if (HitCount < 0)
			HitCount = 0;
		
		HitCount += 1.02f;
		
		if (HitCount >= 3)
		{
			HitCount = 0;
			GAnim.Play("Character_TBT_GetHardHit");
		}
		else
		{
			GAnim.Play("Character_TBT_GetHit");
		}
		switch (Random.Range(0,3))
		{
		case 0:
			{
				MNGR.player.Talk(Player.PlayerVoice.Attack1);
				break;
			}
		case 1:
			{
				MNGR.player.Talk(Player.PlayerVoice.Attack2);
				break;
			}
		case 2:
			{
				MNGR.player.Talk(Player.PlayerVoice.Attack3);
				break;
			}
		}
        if(GraphicManager.GraphicLevel > Statics.Lvl_Blood)
            MNGR.PM.GetObject(PoolObj.Blood).GetComponent<Blood>().Init(transform.position + new Vector3(0,1.3f,0), Camera.main.transform.position, 0.6f);
		// With the default Life of 8, eight landed hits in any state kill the enemy.
		Life --;
		if (Life <= 0)
		{
			Stt = TBTState.Dead;
		}
		
	}
	void GetHitWhileHolding(bool isRight)
	{
		if (Time.timeScale < 1)
		{
			return;
		}
		// While a hold hit reaction is still playing the swipe is ignored, and its code is not
		// cleared on this path.
		if (animation.IsPlaying("Character_TBT_HoldRightHandGetHit") || animation.IsPlaying("Character_TBT_HoldLeftHandGetHit"))
			return;
		
		if (isRight)
		{
			GAnim.Play("Character_TBT_HoldRightHandGetHit", LorlatixPlayMode.Direct);
			// The hands animation name carries the full swipe code, such as
			// Player_TBT_HoldLeft_RR.
			PlayerHands.main.Play("Player_TBT_HoldLeft_" + IsAttack);
			Life --;
			if (Life <= 0)
			{
				Stt = TBTState.Dead;
			}
		}
		else
		{
			if(GraphicManager.GraphicLevel > Statics.Lvl_Blood)
                MNGR.PM.GetObject(PoolObj.Blood).GetComponent<Blood>().Init(transform.position + new Vector3(0,1.3f,0), Camera.main.transform.position, 0.6f);
			GAnim.Play("Character_TBT_HoldLeftHandGetHit",LorlatixPlayMode.Direct);
			PlayerHands.main.Play("Player_TBT_HoldRight_" + IsAttack);
			Life--;
			if (Life <= 0)
			{
				Stt = TBTState.Dead;
			}
		}
		// Clearing the code stops the same swipe from landing again in a later state.
		IsAttack = "";
		switch (Random.Range(0,3))
		{
		case 0:
			{
				MNGR.player.Talk(Player.PlayerVoice.Attack1);
				break;
			}
		case 1:
			{
				MNGR.player.Talk(Player.PlayerVoice.Attack2);
				break;
			}
		case 2:
			{
				MNGR.player.Talk(Player.PlayerVoice.Attack3);
				break;
			}
		}
	}
	
}
