/*
 * Runs characters through their CharacterActions lists in Lvl01 and checks walking, scripted
 * animation, waits, shooting, and the player's breathing and death. Most tests add characters with
 * Scenes.Enemy inside StandIn.Build, then advance time with Run, Frame or Until and assert on
 * State, positions and playing clips. MNGR holds the shared state the game fills, such as Enemies,
 * Friend and player.
 */
using UnityEngine;
using Xunit;

// Characters run their action lists, walk, shoot at the player or the friend; the player
// breathes hard, dies, and the camera falls toward the killer
public class EnemyTests : GameTest
{
	[Fact]
	public void EnemyWalksItsPathThenShootsAndTheFriendShootsBack ()
	{
		Scene("Lvl01");
		// The scene's own enemies are switched off first; ToArray iterates a copy, so the loop
		// stays valid if deactivating changes MNGR.Enemies.
		foreach (CharacterPublics e in MNGR.Enemies.ToArray()) e.gameObject.SetActive(false);
		CharacterPublics walker = null, friend = null;
		StandIn.Build(() =>
		{
			walker = Scenes.Enemy("Walker", 4, 10);
			Add<CharacterWalker>(walker.gameObject);
			GameObject path = Make("Path");
			Make("W1", path).transform.position = new Vector3(4, 0, 8);
			Make("W2", path).transform.position = new Vector3(2, 0, 8);
			// The walker goes to W1 and then W2 under the Path parent, then shoots; it must stand
			// exactly on W2 at (2, 0, 8) once Shooting starts.
			walker.CharacterActions = new[] { new CharacterAction { State = CharStt.Walking, GObject = path, hasAK47 = true }, new CharacterAction { State = CharStt.Shooting, hasAK47 = true } };
			friend = Scenes.Enemy("Friend", -2, 3);
			// With isEnemy false this character is the one MNGR.Friend must hold; Life 100 lets
			// him outlast the walker's fire until the walker dies.
			friend.isEnemy = false;
			friend.Life = 100;
			friend.CharacterActions = new[] { new CharacterAction { State = CharStt.Idle } };
		});
		StandIn.Run(0.5f);
		Assert.Equal(CharStt.Walking, walker.State);
		Assert.True(walker.animation.IsPlaying("Character_Run"));
		Assert.Same(friend, MNGR.Friend);
		Assert.True(Until(() => walker.State == CharStt.Shooting, 10));
		Assert.Equal(new Vector3(2, 0, 8), walker.transform.position);
		// the friend, idle, takes on the enemy he sees
		friend.GetComponent<CharacterIdle>().CheckForEnemy = true;
		StandIn.Frame();
		Assert.Equal(CharStt.Shooting, friend.State);
		// The walker must be Dead within 20 s, and the friend back to Idle within 5 s more.
		Assert.True(Until(() => walker.State == CharStt.Dead, 20));
		Assert.True(Until(() => friend.State == CharStt.Idle, 5));
	}

	[Fact]
	public void EachActionRunsOnceAnimationBetweenItsRootsThenTwoWaits ()
	{
		Scene("Lvl01");
		CharacterPublics c = null;
		GameObject start = null, end = null;
		StandIn.Build(() =>
		{
			c = Scenes.Enemy("Actor", 4, 10);
			Add<CharacterAnimator>(c.gameObject);
			CharacterNothing wait = Add<CharacterNothing>(c.gameObject);
			// WaitTime 0.5 is the length of each Nothing step; the component starts disabled, so
			// only the action list turns it on.
			wait.WaitTime = 0.5f;
			wait.enabled = false;
			Scenes.Clips(c.gameObject, "Character_Wave");
			start = Make("Start");
			start.transform.position = new Vector3(3, 0, 9);
			end = Make("End");
			end.transform.position = new Vector3(1, 0, 9);
			// The Anim action moves the actor from GObject2 (start) to GObject (end) while the
			// wave clip plays, then two Nothing waits run before Idle.
			c.CharacterActions = new[] {
				new CharacterAction { State = CharStt.Anim, Clip = c.animation["Character_Wave"].clip, GObject = end, GObject2 = start },
				new CharacterAction { State = CharStt.Nothing },
				new CharacterAction { State = CharStt.Nothing },
				new CharacterAction { State = CharStt.Idle }
			};
		});
		StandIn.Run(0.5f);
		Assert.Equal(start.transform.position, c.transform.position);
		// By 1.2 s the animation is over: the actor stands on end, CharacterAnimator is off, and
		// CurrentState reads 2 while a wait runs.
		StandIn.Run(0.7f);
		Assert.Equal(CharStt.Nothing, c.State);
		Assert.Equal(2, c.CurrentState);
		Assert.Equal(end.transform.position, c.transform.position);
		Assert.False(c.GetComponent<CharacterAnimator>().enabled);
		Assert.True(Until(() => c.State == CharStt.Idle, 3));
		// Reaching the last action, Idle, must not log the end-of-actions message.
		Assert.False(Logged("Character End of Actions!"));
	}

	[Fact]
	public void BackgroundShooterFiresTowardThePlayer ()
	{
		Scene("Lvl01");
		JustShooting js = null;
		StandIn.Build(() =>
		{
			GameObject g = Make("Shooter");
			g.transform.position = new Vector3(10, 0, 20);
			Scenes.Clips(g, "Character_ShootGun", "Character_IdleGun", "Character_ReloadGun");
			Add<AudioSource>(g).playOnAwake = false;
			js = Add<JustShooting>(g);
			// With Delay 0.5, Until allows up to 3 s for the MPoint audio to start.
			js.Delay = 0.5f;
			js.MPoint = Make("MPoint", g);
			Add<AudioSource>(js.MPoint).playOnAwake = false;
			js.MPoint.audio.clip = new AudioClip("AK47", 0.2f);
			js.Audios = new[] { new AudioClip("Shout", 1) };
		});
		Assert.True(Until(() => js.MPoint.audio.isPlaying, 3));
		Assert.True(js.animation.IsPlaying("Character_ShootGun"));
		Vector3 toPlayer = MNGR.PlayerGObj.transform.position - js.transform.position;
		// Only the horizontal direction counts: y is zeroed before the shooter's facing is
		// compared within 1 degree.
		toPlayer.y = 0;
		Assert.True(Vector3.Angle(toPlayer, js.transform.forward) < 1);
	}

	[Fact]
	public void PlayerBreathesHardThenDiesAndTheCameraFallsTowardTheKiller ()
	{
		Scene("Lvl01");
		Player p = MNGR.player;
		// The second AudioSource on the player carries the breathing clips.
		AudioSource breath = p.GetComponents<AudioSource>()[1];
		// Life 0.5 starts the looping Nafas clip; raising it to 0.95 swaps to NafasEnd played
		// once.
		p.Life = 0.5f;
		StandIn.Frame();
		Assert.True(breath.isPlaying);
		Assert.True(breath.loop);
		Assert.Equal("Nafas", breath.clip.name);
		p.Life = 0.95f;
		StandIn.Frame();
		Assert.Equal("NafasEnd", breath.clip.name);
		Assert.False(breath.loop);

		GameObject killer = MNGR.Enemies[0].gameObject;
		Transform cam = Camera.main.transform;
		float height = cam.position.y;
		// Damage 100 from the first enemy ends the game; the camera is detached and the hands
		// hidden, and after 2.5 s it must have dropped more than 0.5 m and face the killer within
		// 20 degrees.
		p.Damage(100, killer);
		Assert.True(CameraManager.isOver);
		Assert.Null(cam.parent);
		Assert.False(CameraManager.Hands.activeSelf);
		StandIn.Run(2.5f);
		Assert.True(cam.position.y < height - 0.5f);
		Vector3 look = killer.transform.position - cam.position;
		Assert.True(Vector3.Angle(look, cam.forward) < 20);
		Assert.Equal("You Died!", Menu.main.LoseLabel.text);
	}
}
