/*
 * Fights in Lvl01 with its two enemies and checks the player's fire, reloading, state exits,
 * headshots, enemy fire, ragdolls and bullet tracers. Active finds objects by exact name among all
 * Transforms, so spawned clones such as BulletLine(Clone) can be counted. Fire comes from holding
 * the bottom right of the screen or from calling PublicFunctions.ShootBullet and the hit methods
 * directly; Time.timeScale and TimeManager are set by hand where slow motion matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The gunfight and its enemies, in the example's chapter scene
public class GunfightTests : GameTest
{
	static GameObject[] Active (string name)
	{
		// FindObjectsOfType returns only active objects, so an empty result means every clone of
		// that name is gone or hidden.
		return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray();
	}

	[Fact]
	public void FireTouchKillsEnemiesWithFlashesAndTracersThenReloads ()
	{
		Scene("Lvl01");
		CharacterPublics[] enemies = MNGR.Enemies.ToArray();
		Assert.Equal(2, enemies.Length);
		// Enemy fire is off, so the enemies' deaths depend only on the player's shots.
		foreach (CharacterPublics e in enemies) e.GetComponent<CharacterShooting>().enabled = false;
		Hold(1200, 100, 0.3f);
		Assert.NotEmpty(Active("BulletLine(Clone)"));
		// At least one enemy's Life must drop below 1.1, the full life the slow-motion test reads,
		// after 0.3 s of fire.
		Assert.Contains(enemies, e => e.Life < 1.1f);
		StandIn.Run(0.5f);
		Assert.Empty(Active("Muzzle(Clone)"));
		Assert.Empty(Active("BulletLine(Clone)"));

		// Holds fire in 0.2 s bursts until the gun reloads; by then both enemies must be dead and
		// out of MNGR.Enemies, and 2.5 s later reloading must be over.
		Assert.True(Until(() => { Hold(1200, 100, 0.2f); return PlayerShooting.isReloading; }, 30));
		Assert.All(enemies, e => Assert.Equal(CharStt.Dead, e.State));
		Assert.Empty(MNGR.Enemies);
		Assert.True(PlayerHands.main.animation.IsPlaying("Player_AK47Reload"));
		StandIn.Run(2.5f);
		Assert.False(PlayerShooting.isReloading);
	}

	[Fact]
	public void StateExitsOnlyOnceItsConditionHolds ()
	{
		Scene("Lvl01");
		// The first hold leaves state 0 while enemies live; after OnDeath on each, the next hold
		// moves to state 1 and plays Cam_Exit.
		Hold(1200, 300, 0.1f);
		Assert.Equal(0, CameraManager.Sttr.CurrentState);
		foreach (CharacterPublics e in MNGR.Enemies.ToArray()) e.OnDeath(1);
		Hold(1200, 300, 0.1f);
		Assert.Equal(1, CameraManager.Sttr.CurrentState);
		Assert.True(CameraManager.Sttr.AnimObj.IsPlaying("Cam_Exit"));
	}

	[Fact]
	public void HeadshotKillsAtOnceAndSlowsTime ()
	{
		Scene("Lvl01");
		CharacterPublics e = MNGR.Enemies[0];
		e.GetComponentInChildren<BulletHitHeadShot>().OnBulletHit(0.25f, e.transform.position, MNGR.PlayerGObj);
		Assert.Equal(CharStt.Dead, e.State);
		// A 0.25 headshot kills outright and drops timeScale to 0.3, which is back to 1 within 2.5
		// s.
		Assert.Equal(0.3f, Time.timeScale);
		Assert.NotEmpty(Active("Blood(Clone)"));
		StandIn.Run(2.5f);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EnemyFireHurtsThePlayerAndBloodShowsTheLoss ()
	{
		Scene("Lvl01");
		Assert.True(Until(() => MNGR.player.Life < 0.97f, 10));
		float shown = GameObject.Find("BloodScreen").renderer.material.color.a;
		// The BloodScreen alpha must be within 0.1 of the life lost: at Life 0.9, between 0 and
		// 0.2.
		Assert.InRange(shown, 1 - MNGR.player.Life - 0.1f, 1 - MNGR.player.Life + 0.1f);
	}

	[Fact]
	public void DeadCharacterBecomesARagdollInItsPoseAndLooks ()
	{
		Scene("Lvl01");
		CharacterPublics e = MNGR.Enemies[0];
		GameObject rd = e.GetRagDoll();
		CharacterRandomizer look = rd.GetComponent<CharacterRandomizer>();
		look.ABodies = new[] { Make("BodyA", rd) };
		look.BBodies = new[] { Make("BodyB", rd) };
		Add<MeshRenderer>(look.ABodies[0]);
		look.ABodyTextures = new Texture[] { new Texture2D(4, 4), new Texture2D(8, 8) };
		// The test expects these Visuals to give body A shown, body B hidden and texture 1 on body
		// A.
		e.Visuals = new[] { 1, 1, 0, 1 };
		Vector3 head = e.transform.Find("Head").position;
		// Damage 5 through the body collider kills; the ragdoll takes the enemy's place with its
		// Head at the same world position.
		e.OnShot(5, e.GetComponentInChildren<BulletHit>().collider, MNGR.PlayerGObj);
		StandIn.Run(0.1f);
		Assert.True(rd.activeSelf);
		Assert.False(e.gameObject.activeSelf);
		Assert.Equal(head, rd.transform.Find("Head").position);
		Assert.True(look.ABodies[0].activeSelf);
		Assert.False(look.BBodies[0].activeSelf);
		Assert.Same(look.ABodyTextures[1], look.ABodies[0].renderer.material.mainTexture);
	}

	[Fact]
	public void MissedShotsTracerRunsAHundredMetresFromTheMuzzle ()
	{
		Scene("Lvl01");
		Vector3 from = new Vector3(3, 2, 1);
		PublicFunctions.ShootBullet(BulletType.AK47, from, Vector3.up, MNGR.PlayerGObj, true);
		BulletLine line = Object.FindObjectsOfType<BulletLine>().First(l => l.transform.position == from);
		// A missed shot's tracer starts at the muzzle and is scaled to about 100 m along the shot,
		// within 1.1 m and 2 degrees.
		Assert.InRange(line.transform.localScale.z, 98.9f, 101.1f);
		Assert.True(Vector3.Angle(Vector3.up, line.transform.forward) < 2);

		// a slow-motion shot whose time speeds up before it flies misses along its own line
		TimeManager.main.enabled = false;
		Time.timeScale = 0.5f;
		from = new Vector3(3, 2, -1);
		PublicFunctions.ShootBullet(BulletType.AK47, from, Vector3.up, MNGR.PlayerGObj, true);
		Time.timeScale = 1;
		StandIn.Frame();
		line = Object.FindObjectsOfType<BulletLine>().First(l => l.transform.position == from && l.transform.localScale.z > 0);
		Assert.InRange(line.transform.localScale.z, 98.9f, 101.1f);
		Assert.True(Vector3.Angle(Vector3.up, line.transform.forward) < 2);
	}

	[Fact]
	public void SlowMotionShotFliesAsABulletWhoseTracerWaitsForItsHit ()
	{
		Scene("Lvl01");
		foreach (CharacterPublics e in MNGR.Enemies) e.GetComponent<CharacterShooting>().enabled = false;
		CharacterPublics target = MNGR.Enemies[0];
		// far from the world's origin: the bullet's first step starts where it is fired
		target.transform.position += new Vector3(0, 0, 40);
		Time.timeScale = 0.5f;
		TimeManager.main.enabled = false;
		// The shot starts 5 m in front of the target, 0.8 m up, and flies along +z.
		Vector3 from = target.transform.position + new Vector3(0, 0.8f, -5);
		PublicFunctions.ShootBullet(BulletType.AK47, from, Vector3.forward, MNGR.PlayerGObj, true);
		Bullet bullet = Object.FindObjectOfType<Bullet>();
		BulletLine line = bullet.BLine.GetComponent<BulletLine>();
		StandIn.Run(0.1f);
		Assert.True(bullet.gameObject.activeSelf);
		// After 0.1 s the bullet still flies, its tracer is opaque and 1 to 3 m long, and the
		// target still has 1.1.
		Assert.Equal(1, line.renderer.material.color.a);
		Assert.InRange(line.transform.localScale.z, 1, 3);
		Assert.Equal(1.1f, target.Life, 3);
		Assert.True(Until(() => !bullet.gameObject.activeSelf, 2));
		// When the bullet ends, the target has lost exactly Statics.AK47Damage and the line is
		// marked hit; only then does it start to fade.
		Assert.Equal(1.1f - Statics.AK47Damage, target.Life, 3);
		Assert.True(line.isHit);
		StandIn.Run(0.1f);
		Assert.True(line.renderer.material.color.a < 1);
	}
}
