/*
 * Drives the hand-to-hand fight and the knife catch in Lvl01 with simulated touches. Fight seeds
 * Random, deactivates the scene's enemies, registers player and enemy clips and adds a TBTFight
 * enemy whose only action is TBT; Knife builds a Sun rig and a KnifeManager and makes the knife
 * object the exit condition of the camera's first state. Swipe and the two-finger holds are built
 * from Touch phases one frame apart, and Attacking reports whether either hit clip plays.
 */
using UnityEngine;
using Xunit;

// The hand-to-hand fight and the knife catch, in the example's chapter scene
public class FightTests : GameTest
{
	TBTFight fighter;

	void Fight ()
	{
		// Seed 7 fixes the enemy's random choices, replacing the seed the GameTest constructor
		// set.
		Random.seed = 7;
		Scene("Lvl01");
		foreach (CharacterPublics e in MNGR.Enemies.ToArray()) e.gameObject.SetActive(false);
		Rigs.HandClips("Player_HandsOut_Action", "Player_GetHit1", "Player_GetHit2", "Player_TBT_HoldRight", "Player_TBT_HoldLeft",
			"Player_TBT_LL", "Player_TBT_LD", "Player_TBT_LT", "Player_TBT_RR", "Player_TBT_RD", "Player_TBT_RT",
			"Player_TBT_HoldLeft_RR", "Player_TBT_HoldLeft_RD", "Player_TBT_HoldLeft_RT", "Player_TBT_HoldRight_LL", "Player_TBT_HoldRight_LD", "Player_TBT_HoldRight_LT");
		StandIn.Build(() =>
		{
			CharacterPublics cp = Scenes.Enemy("Fighter", 0, 2);
			Scenes.Clips(cp.gameObject, "Character_TBT_Idle1", "Character_TBT_Idle2", "Character_TBT_HitRightHand", "Character_TBT_HitLeftHand",
				"Character_TBT_HoldLeftHand", "Character_TBT_HoldRightHand", "Character_TBT_ReleaseLeftHand", "Character_TBT_ReleaseRightHand",
				"Character_TBT_GetHit", "Character_TBT_GetHardHit", "Character_TBT_Die", "Character_TBT_HoldRightHandGetHit", "Character_TBT_HoldLeftHandGetHit");
			fighter = Add<TBTFight>(cp.gameObject);
			// Starts disabled; the death test waits for it to turn off again.
			fighter.enabled = false;
			fighter.KillerT = cp.gameObject;
			cp.CharacterActions = new[] { new CharacterAction { State = CharStt.TBT } };
		});
		StandIn.Frame();
	}

	// a quick swipe up on the right half
	static void Swipe ()
	{
		// Began, Moved 200 pixels up, Ended, one frame each; SetTouches with no touches then lifts
		// the finger.
		StandIn.SetTouches(new Touch(0, new Vector2(900, 300), TouchPhase.Began));
		StandIn.Frame();
		StandIn.SetTouches(new Touch(0, new Vector2(900, 500), TouchPhase.Moved));
		StandIn.Frame();
		StandIn.SetTouches(new Touch(0, new Vector2(900, 500), TouchPhase.Ended));
		StandIn.Frame();
		StandIn.SetTouches();
	}

	bool Attacking () { return fighter.animation.IsPlaying("Character_TBT_HitRightHand") || fighter.animation.IsPlaying("Character_TBT_HitLeftHand"); }

	[Fact]
	public void SwipesHitUntilTheEnemyDiesAndTheCameraGoesBack ()
	{
		Fight();
		Player.isImmortal = true;
		// TBTMode 1 with InputManager.Work false means fight mode is on and normal input off.
		Assert.Equal(1, MNGR.TBTMode);
		Assert.False(InputManager.Work);
		// Swipes every 0.5 s until the enemy's Life drops below 8; Player.isImmortal keeps the
		// player alive meanwhile.
		Assert.True(Until(() => { Swipe(); StandIn.Run(0.5f); return fighter.Life < 8; }, 30));
		Assert.True(PlayerHands.main.animation.IsPlaying("Player_TBT_RD") || PlayerHands.main.animation.IsPlaying("Player_HandsOut_Action"));
		// Life 1 lets the next hit kill; afterwards both modes are back to 0, the hands'
		// CameraLerper runs and input works again.
		fighter.Life = 1;
		Assert.True(Until(() => { Swipe(); StandIn.Run(0.5f); return !fighter.enabled; }, 30));
		Assert.Equal(CharStt.Dead, fighter.GetComponent<CharacterPublics>().State);
		Assert.Equal(0, MNGR.TBTMode);
		Assert.Equal(0, Stater.Mode);
		Assert.True(CameraManager.Hands.GetComponent<CameraLerper>().enabled);
		Assert.True(InputManager.Work);
	}

	[Fact]
	public void UnblockedBlowsHurtAndHeldHandsBlockThem ()
	{
		Fight();
		// Waits for a hit clip that has just begun, its two clip times summing under 0.1 s, so the
		// player's loss is measured from the start of a blow; it must exceed 0.3 within 2 s.
		Assert.True(Until(() => Attacking() && fighter.animation["Character_TBT_HitRightHand"].time + fighter.animation["Character_TBT_HitLeftHand"].time < 0.1f, 60));
		float life = MNGR.player.Life;
		Assert.True(Until(() => MNGR.player.Life < life - 0.3f, 2));

		// both hands held: the next blow is caught
		StandIn.SetTouches(new Touch(0, new Vector2(300, 300), TouchPhase.Began), new Touch(1, new Vector2(900, 300), TouchPhase.Began));
		StandIn.Frame();
		StandIn.SetTouches(new Touch(0, new Vector2(300, 300), TouchPhase.Stationary), new Touch(1, new Vector2(900, 300), TouchPhase.Stationary));
		StandIn.Run(2);
		// Life is read after the holds settle; once a hold clip plays, a further second must not
		// lower it.
		life = MNGR.player.Life;
		Assert.True(Until(() => fighter.animation.IsPlaying("Character_TBT_HoldRightHand") || fighter.animation.IsPlaying("Character_TBT_HoldLeftHand"), 60));
		StandIn.Run(1);
		Assert.True(MNGR.player.Life >= life);
	}

	GameObject knife, thrown;

	void Knife ()
	{
		Scene("Lvl01");
		Rigs.HandClips("Player_GrabKnife");
		StandIn.Build(() =>
		{
			GameObject sun = Make("SunRig");
			Sun s = Add<Sun>(sun);
			s.SunObj = Make("SunObj", sun);
			s.DirObj = Make("SunDir", sun);
			s.SunReflection = Make("Sun", sun);
			s.SunOnLense = Make("SunOnLense", sun);
			s.SunOnLense2 = Make("SunOnLense2", sun);
			s.forward = Make("forward", sun);
			s.back = Make("back", sun);
			Add<SunMover>(s.SunObj).enabled = false;
			knife = Make("KnifeThrow");
			Animation a = Scenes.Clips(knife, "Knife_Throw");
			a.clip = a["Knife_Throw"].clip;
			// A two-second throw clip that plays only when the code starts it.
			a.clip.length = 2;
			a.playAutomatically = false;
			KnifeManager km = Add<KnifeManager>(knife);
			km.Delay = 1;
			km.KnifeOBj = thrown = Make("Knife", knife);
		});
		// Set after Build so CameraManager.Sttr exists; the first camera state then exits on the
		// knife.
		CameraManager.Sttr.States[0].ExitCondition = knife;
	}

	[Fact]
	public void TappingTheThrownKnifeCatchesItAndTheStoryGoesOn ()
	{
		Knife();
		StandIn.Run(1.7f);
		// A tap at 1.7 s, during the throw, hides the knife, plays the grab and sets LoseText to
		// string 28; 3.5 s later the camera is in state 1 and the game not over.
		StandIn.Touch(new Vector2(600, 400), 0);
		Assert.False(thrown.activeSelf);
		Assert.True(PlayerHands.main.animation.IsPlaying("Player_GrabKnife"));
		Assert.Equal(Strings.GetString(28), CameraManager.LoseText);
		StandIn.Run(3.5f);
		Assert.Equal(1, CameraManager.Sttr.CurrentState);
		Assert.False(CameraManager.isOver);
	}

	[Fact]
	public void MissingTheKnifeEndsTheGameWithTheKnifeHint ()
	{
		Knife();
		// Without a tap, 5.5 s ends the game with the knife hint.
		StandIn.Run(5.5f);
		Assert.True(CameraManager.isOver);
		Assert.Equal("Catch the knife by tapping on it.", Menu.main.LoseLabel.text);
	}
}
