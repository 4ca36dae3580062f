/*
 * Runs one chapter script, or a small group of them, on top of the Lvl01 scene and checks the
 * steps they take over simulated time. Each test builds its objects inside StandIn.Build, then
 * alternates StandIn.Run or StandIn.Frame with asserts, so the durations between checks decide
 * which step of a sequence is expected at each point. Objects a script should show later are made
 * inactive first, and Dead supplies characters already in the Dead state for the scripts'
 * character lists.
 */
using UnityEngine;
using Xunit;

// Each chapter's own scripts run their sequence
public class ChapterScriptTests : GameTest
{
	/// <summary>
	/// Gives a character starting in the Dead state, placed under parent when one is passed.
	/// </summary>
	static CharacterPublics Dead (string name, GameObject parent = null)
	{
		GameObject g = Make(name, parent);
		CharacterPublics cp = Add<CharacterPublics>(g);
		cp.State = CharStt.Dead;
		return cp;
	}

	[Fact]
	public void ChapterFourArmsThePlayerSendsWavesAndEndsWithTheSimCard ()
	{
		Scene("Lvl01");
		// Shooting is switched off before the build, so PlayerShooting being enabled at 1.1 s
		// comes from the chapter's scripts.
		CameraManager.DisableShooting();
		GameObject ak = null, wave = null, group = null, sim = null, mobile = null, probe = null;
		Lvl04_EnemyManager em = null;
		Lvl04_FirstPartCanExit first = null;
		Lvl04_LastPartCanExit last = null;
		StandIn.Build(() =>
		{
			ak = Make("AK47Pickup");
			wave = Make("Wave");
			wave.SetActive(false);
			Add<Lvl04_AK47>(ak).Waves = new[] { wave };
			group = Make("Group");
			Dead("MainChars", group);
			group.SetActive(false);
			em = Add<Lvl04_EnemyManager>(Make("EnemyManager"));
			em.Enemies = new[] { group };
			em.Delay = 2;
			first = Add<Lvl04_FirstPartCanExit>(Make("FirstPart"));
			last = Add<Lvl04_LastPartCanExit>(Make("LastPart"));
			last.CPs = new[] { group.transform.Find("MainChars").GetComponent<CharacterPublics>() };
			last.SimCard = sim = Make("SimCard");
			sim.SetActive(false);
			last.Mobile = mobile = Make("Mobile");
			last.Probe = probe = Make("Probe");
		});
		StandIn.Run(1.1f);
		Assert.True(PlayerHands.main.GetComponent<PlayerShooting>().enabled);
		Assert.True(wave.activeSelf);
		Assert.False(ak.activeSelf);
		Assert.False(group.activeSelf);
		// At 2.1 s in total, past the EnemyManager's Delay of 2, the group is active; at 1.1 s it
		// was still off.
		StandIn.Run(1);
		Assert.True(group.activeSelf);
		Assert.True(em.CanExit());
		// The same FirstPart is asked three times with no frame between; only the third call
		// answers true.
		Assert.False(first.CanExit());
		Assert.False(first.CanExit());
		Assert.True(first.CanExit());
		// Right after LastPart answers true, PlayerShooting is expected off with no frame run.
		Assert.True(last.CanExit());
		Assert.False(PlayerHands.main.GetComponent<PlayerShooting>().enabled);
		// The sim card is expected by 4.2 s and the mobile under the probe by 10.4 s.
		StandIn.Run(2.1f);
		Assert.True(sim.activeSelf);
		StandIn.Run(6.2f);
		Assert.Same(probe.transform, mobile.transform.parent);
	}

	[Fact]
	public void DeadManagerLaysTheBodyOutWithItsMobile ()
	{
		Scene("Lvl01");
		CharacterPublics body = MNGR.Enemies[0];
		GameObject mobile = null;
		StandIn.Build(() =>
		{
			Add<CharacterAnimator>(body.gameObject);
			Scenes.Clips(body.gameObject, "Character_DeadPos");
			Lvl04_DeadManager dm = Add<Lvl04_DeadManager>(Make("DeadManager"));
			dm.CP = body;
			dm.Mobile = mobile = Make("Mobile");
			mobile.SetActive(false);
		});
		// OnDeath(1) goes to the scene's first enemy; 1.2 s later the body must be active again
		// with its ragdoll off.
		body.OnDeath(1);
		StandIn.Run(1.2f);
		Assert.True(body.gameObject.activeSelf);
		Assert.False(body.GetRagDoll().activeSelf);
		Assert.True(mobile.activeSelf);
		Assert.True(body.animation.IsPlaying("Character_DeadPos"));
	}

	[Fact]
	public void ChapterSixTalksThenShootsAndItsLastWaveEndsTheFight ()
	{
		Scene("Lvl01");
		GameObject wave = null, arms = null;
		AudioSource asir = null;
		StandIn.Build(() =>
		{
			Add<Lvl06_StartShooting>(Make("StartShooting"));
			arms = Make("Arms");
			arms.SetActive(false);
			Add<Lvl06_enableshooting>(arms);
			wave = Make("Wave 3");
			Add<Lvl06_Wave>(wave).CPs = new[] { Dead("Fallen") };
			Lvl06_ConversationManager talk = Add<Lvl06_ConversationManager>(Make("Talk"));
			asir = Add<AudioSource>(Make("Asir"));
			asir.playOnAwake = false;
			talk.Asir = asir;
			talk.Audios = new[] { new AudioClip("Me", 1), new AudioClip("Him", 1) };
			talk.Waits = new[] { 0.5f, 0f };
		});
		StandIn.Frame();
		Assert.Equal(Strings.GetString(21, 40), CameraManager.LoseText);
		Assert.False(Lvl06_InputManager.Work);
		// Turning the arms object on enables PlayerShooting with no frame run.
		arms.SetActive(true);
		Assert.True(PlayerHands.main.GetComponent<PlayerShooting>().enabled);
		StandIn.Run(1.1f);
		Assert.False(PlayerHands.main.GetComponent<PlayerShooting>().enabled);
		Assert.False(InputManager.Work);
		// GameObject.Find gives null when no such object is active, and a Unity object's bool
		// conversion turns null into false.
		Assert.False(GameObject.Find("Btn_Shoot"));
		// Counted from the build, IdleShooting is checked at about 2.1 s, the Me clip on the
		// camera at 4.6 s and the asir source at 6.1 s, with Waits of 0.5 and 0.
		StandIn.Run(1);
		Assert.True(IdleShooting.StartShooting);
		StandIn.Run(2.5f);
		Assert.Equal("Me", Camera.main.audio.clip.name);
		Assert.True(PlayerHands.main.Gun.activeSelf);
		StandIn.Run(1.5f);
		Assert.True(asir.isPlaying);
	}

	[Fact]
	public void ChapterSixTapHidesTheTargetsShownOrStillToShow ()
	{
		Scene("Lvl01");
		lvl06_FeleshManager targets = null;
		GameObject arrow = null;
		StandIn.Build(() =>
		{
			Add<Lvl06_InputManager>(Make("Lvl06Input"));
			targets = Add<lvl06_FeleshManager>(Make("Feleshes"));
			targets.Feleshes = new[] { arrow = Make("Arrow") };
			arrow.SetActive(false);
		});
		State[] states = CameraManager.Sttr.States;
		CameraManager.Sttr.States = new[] { states[0], states[1], states[1] };
		targets.gameObject.SetActive(true);
		// First round: the arrow shows within 1.1 s, and one Hold at (300, 300) hides it at once.
		StandIn.Run(1.1f);
		Assert.True(arrow.activeSelf);
		Hold(300, 300, 0);
		Assert.False(arrow.activeSelf);

		targets.gameObject.SetActive(true);
		// Second round: the Hold comes at 0.5 s, before the point where the arrow showed in the
		// first round, and a second later the arrow must still be hidden.
		StandIn.Run(0.5f);
		Hold(300, 300, 0);
		StandIn.Run(1);
		Assert.False(arrow.activeSelf);
	}

	[Fact]
	public void ChapterEightRingsTheCallAndTheVoicesTakeTurns ()
	{
		Scene("Lvl01");
		GameObject commander = null, asir = null, spot = null;
		AudioSource radio = null;
		StandIn.Build(() =>
		{
			GameObject phone = Make("Phone");
			Add<AudioSource>(phone).clip = new AudioClip("Ring", 1);
			lvl08_CallManager call = Add<lvl08_CallManager>(phone);
			call.AC = new AudioClip("Call", 2);
			commander = Make("Commander");
			commander.SetActive(false);
			call.Commander = Add<Animation>(commander);
			asir = Make("Asir");
			Scenes.Clips(asir, "lvl08_Commander_FF");
			call.Asir = asir.animation;
			call.AsirPos = (spot = Make("AsirPos")).transform;
			lvl08_VoiceManager voices = Add<lvl08_VoiceManager>(Make("Voices"));
			radio = Add<AudioSource>(Make("Radio"));
			radio.playOnAwake = false;
			voices.Commander = radio;
			voices.Audios = new[] { new AudioClip("Order", 1), new AudioClip("Answer", 1) };
			voices.Waits = new[] { 0.2f, 0f };
		});
		// FindAll counts every Vibrate line logged so far: two by 2.1 s, a third by 3.3 s.
		StandIn.Run(2.1f);
		Assert.Equal(2, StandIn.Log.FindAll(l => l == "Vibrate").Count);
		Assert.True(radio.isPlaying);
		// Order plays on the Radio source given as Commander, while Answer is later expected on
		// the main camera's audio.
		Assert.Equal("Order", radio.clip.name);
		StandIn.Run(1.2f);
		Assert.Equal(3, StandIn.Log.FindAll(l => l == "Vibrate").Count);
		Assert.True(commander.activeSelf);
		// By 3.3 s the asir object is parented to AsirPos and plays lvl08_Commander_FF.
		Assert.Same(spot.transform, asir.transform.parent);
		Assert.True(asir.animation.IsPlaying("lvl08_Commander_FF"));
		Assert.Equal("Answer", Camera.main.audio.clip.name);
	}

	[Fact]
	public void ChapterScenesPlayTheirAnimationsInTurnAndBleedTheScreen ()
	{
		Scene("Lvl01");
		// The loop walks a copy of MNGR.Enemies, so it holds even if deactivating changes that
		// list.
		foreach (CharacterPublics e in MNGR.Enemies.ToArray()) e.gameObject.SetActive(false);
		GameObject mgr = null, paper = null, hands = null, photo = null, blood = null, guard = null, car = null;
		Light sun = null;
		StandIn.Build(() =>
		{
			mgr = Make("Lvl03Animations");
			Scenes.Clips(mgr, "Lvl02_Part2", "Lvl02_Part3", "Lvl02_Part4");
			mgr.animation.playAutomatically = false;
			Lvl03_AnimationManager am = Add<Lvl03_AnimationManager>(mgr);
			am.Audio = Add<AudioSource>(mgr);
			am.Audio.clip = new AudioClip("Story", 60);
			am.Audio.playOnAwake = false;
			GameObject body = Make("PlayerBody");
			Scenes.Clips(body, "Lvl03A_Writing", "Lvl03A_Sitting");
			am.Player = Add<PlayAnimationDelayed>(body);
			am.Player.enabled = false;
			am.Hands = Scenes.Clips(hands = Make("StoryHands"), "lvl03_Writing");
			am.Paper = paper = Make("Paper");
			paper.SetActive(false);
			am.Photo = photo = Make("Photo");
			photo.SetActive(false);
			am.FadablePhoto = Make("FadablePhoto");
			am.DL = sun = Add<Light>(Make("Sun"));
			blood = Make("Blood");
			Add<Lvl05_BloodifyScreen>(blood);
			guard = Make("Guard");
			Add<TMPShooting>(guard).ToLook = Make("Target");
			GameObject.Find("Target").transform.position = new Vector3(5, 0, 0);
			car = Make("Car");
			Add<AudioSource>(car).playOnAwake = false;
			Add<lvl01_CarRandomVoices>(car).ACs = new[] { new AudioClip("Radio", 1) };
		});
		StandIn.Run(1.1f);
		Assert.True(mgr.animation.IsPlaying("Lvl02_Part3"));
		Assert.True(paper.activeSelf);
		Assert.False(hands.activeSelf);
		Assert.True(mgr.audio.isPlaying);
		// the pause menu pauses the story sound; it goes on from there
		float at = mgr.audio.time;
		Key(KeyCode.Escape);
		Assert.False(mgr.audio.isPlaying);
		Key(KeyCode.Escape);
		Assert.True(mgr.audio.isPlaying);
		Assert.True(mgr.audio.time > at);
		// The guard must face along +x, toward the Target placed at (5, 0, 0).
		Assert.Equal(Quaternion.LookRotation(Vector3.right), guard.transform.rotation);
		StandIn.Run(1.1f);
		Assert.True(mgr.animation.IsPlaying("Lvl02_Part4"));
		// At 2.2 s Lvl02_Part4 plays, the Sun's intensity is 0.5 and the story hands show.
		Assert.Equal(0.5f, sun.intensity);
		Assert.True(hands.activeSelf);
		StandIn.Run(2);
		// BloodScreen is found by name, not built here; its alpha is 0.5 at 4.2 s and 0 at 8.3 s,
		// when the blood object is off too.
		Assert.Equal(0.5f, GameObject.Find("BloodScreen").renderer.material.color.a);
		StandIn.Run(4.1f);
		Assert.Equal(0, GameObject.Find("BloodScreen").renderer.material.color.a);
		Assert.False(blood.activeSelf);
		Assert.True(Until(() => photo.activeSelf, 3));
		Assert.True(Until(() => car.audio.isPlaying, 6));
	}
}
