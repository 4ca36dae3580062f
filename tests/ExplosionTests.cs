/*
 * Checks the explosive objects, in Lvl01 or built by hand: a barrel, an enemy jeep and its crew,
 * the manager that sends jeeps in by waypoint, and timed or falling car explosions. Exploded
 * reports whether any ExplosionVisual exists, and the tests read it both to see an explosion start
 * and to see it cleared. Hits are delivered by calling OnBulletHit directly with the player as
 * shooter, or by holding the fire button while frames run.
 */
using UnityEngine;
using Xunit;

// Exploding barrels, enemy jeeps and the explosions of the chapters
public class ExplosionTests : GameTest
{
	static bool Exploded () { return Object.FindObjectsOfType<ExplosionVisual>().Length > 0; }

	[Fact]
	public void BarrelBlowsUpAfterTwoHitsAndKillsTheEnemiesInRange ()
	{
		Scene("Lvl01");
		ExplosiveBoshka barrel = null;
		Rigidbody crate = null;
		StandIn.Build(() =>
		{
			barrel = Add<ExplosiveBoshka>(Make("Barrel"));
			barrel.transform.position = new Vector3(0, 0, 6);
			// Rad 3 covers the crate, 2 m nearer and 0.5 m lower, and must cover both scene
			// enemies, which die.
			barrel.Rad = 3;
			GameObject c = Make("Crate");
			c.layer = LayerMask.NameToLayer("Throwable");
			c.transform.position = new Vector3(0, -0.5f, 4);
			Add<BoxCollider>(c);
			crate = Add<Rigidbody>(c);
		});
		// Two hits of 0.25 are needed: after the first the barrel still stands and both enemies
		// live.
		barrel.OnBulletHit(0.25f, Vector3.zero, MNGR.PlayerGObj);
		Assert.True(barrel.gameObject.activeSelf);
		Assert.Equal(2, MNGR.Enemies.Count);
		barrel.OnBulletHit(0.25f, Vector3.zero, MNGR.PlayerGObj);
		Assert.False(barrel.gameObject.activeSelf);
		Assert.Empty(MNGR.Enemies);
		Assert.True(Exploded());
		// beside and below the barrel, the crate is thrown away and up
		Assert.True(crate.velocity.z < 0);
		Assert.True(crate.velocity.y > 0);
		// The visual must be gone by 3.1 s.
		StandIn.Run(3.1f);
		Assert.False(Exploded());
	}

	[Fact]
	public void JeepLosesLifeToHitsExplodesThrowsItsWheelsAndKillsItsCrew ()
	{
		Scene("Lvl01");
		CarPublics car = null;
		ExploadAbleJeep jeep = null;
		StandIn.Build(() =>
		{
			car = Rigs.Car("Jeep", Rigs.Road(2), 8);
			jeep = Add<ExploadAbleJeep>(car.gameObject);
			jeep.Driver = Scenes.Enemy("Driver", 0, 8);
			jeep.Shooter = Scenes.Enemy("Gunner", 1, 8);
			// the driver's body, seen in the jeep, is the jeep's to hit
			GameObject body = jeep.Driver.transform.Find("Body").gameObject;
			// The body's BulletHit is removed so that hits on it reach the jeep through
			// ExploadableJeepOnCarBulletHit.
			Object.DestroyImmediate(body.GetComponent<BulletHit>());
			Add<ExploadableJeepOnCarBulletHit>(body).EJ = jeep;
		});
		StandIn.Frame();
		// The scene enemies Enemy1 and Enemy2 are switched off; the jeep alone is then counted in
		// Actives.
		foreach (string n in new[] { "Enemy1", "Enemy2" }) GameObject.Find(n).SetActive(false);
		Assert.Equal(1, Lvl08_EnemyCArsManager.Actives);
		Assert.True(jeep.Shooter.NotShotable);
		jeep.Driver.GetComponentInChildren<ExploadableJeepOnCarBulletHit>().OnBulletHit(0.25f, Vector3.zero, MNGR.PlayerGObj);
		// One 0.25 hit through the driver's body leaves Life at 14; 26 further hits of 0.6 still
		// leave the jeep active, so the fire button's hit finishes it.
		Assert.Equal(14, jeep.Life);
		for (int i = 0; i < 26; i++) jeep.OnBulletHit(0.6f, Vector3.zero, MNGR.PlayerGObj);
		Assert.True(jeep.gameObject.activeSelf);
		// the last hit comes from the fire button while frames run
		Hold(1200, 100, 0.05f);
		Assert.Equal(0, Lvl08_EnemyCArsManager.Actives);
		Assert.Equal(CharStt.Dead, jeep.Driver.State);
		Assert.Equal(CharStt.Dead, jeep.Shooter.State);
		Assert.True(Exploded());
		StandIn.Run(0.3f);
		Assert.False(jeep.gameObject.activeSelf);
		GameObject wheel = car.WheelObjects[0];
		Assert.Null(wheel.transform.parent);
		// The wheel is detached from the car and thrown above 0.4 m.
		Assert.True(wheel.transform.position.y > 0.4f);
	}

	[Fact]
	public void JeepsAreSentInByWaypointAndCount ()
	{
		Scene("Lvl01");
		PointManager player = null;
		GameObject[] jeeps = new GameObject[2];
		StandIn.Build(() =>
		{
			player = Rigs.Car("PlayerCar", Rigs.Road(5), 0).GetComponent<PointManager>();
			Lvl08_EnemyCArsManager m = Add<Lvl08_EnemyCArsManager>(Make("EnemyCars"));
			m.Plyr = player;
			// Waypoints 1 and 3 each allow one jeep; 10.5 s at waypoint 0 must send none.
			m.Points = new[] { 1, 3 };
			m.Maximums = new[] { 1, 1 };
			for (int i = 0; i < 2; i++) { jeeps[i] = Make("Jeep" + i); jeeps[i].SetActive(false); }
			m.Enemies = jeeps;
		});
		StandIn.Run(10.5f);
		Assert.False(jeeps[0].activeSelf);
		player.CurrentPoint = 1;
		StandIn.Run(2);
		Assert.True(jeeps[0].activeSelf);
		player.CurrentPoint = 3;
		// With Actives set to 1 and a maximum of 1 at waypoint 3, jeep 1 must stay off.
		Lvl08_EnemyCArsManager.Actives = 1;
		StandIn.Run(2);
		Assert.False(jeeps[1].activeSelf);
	}

	[Fact]
	public void FallingCarAndAnimatedCarExplodeOnCue ()
	{
		Scene("Lvl01");
		GameObject falling = null, person = null;
		Lvl06_CarExplosion timed = null;
		StandIn.Build(() =>
		{
			falling = Make("FallingCar");
			Add<lvl07_CarExoploder>(falling);
			GameObject truck = Make("Truck");
			Scenes.Clips(truck, "Truck_Drive").clip = truck.animation["Truck_Drive"].clip;
			GameObject bomb = Make("Bomb", truck);
			Add<AudioSource>(bomb).clip = new AudioClip("Fuse", 5);
			timed = Add<Lvl06_CarExplosion>(bomb);
			// The fuse plays at 0.3 s with no explosion yet; by 0.6 s the visual exists, the fake
			// person is hidden and the component is off.
			timed.TimeToExplode = 0.5f;
			timed.FakePerson = person = Make("FakePerson");
		});
		StandIn.Run(0.3f);
		Assert.True(timed.audio.isPlaying);
		Assert.False(Exploded());
		StandIn.Run(0.3f);
		Assert.True(Exploded());
		Assert.False(person.activeSelf);
		Assert.False(timed.enabled);

		// Dropping the falling car to y -6 must add a second ExplosionVisual beside the truck's.
		falling.transform.position = new Vector3(0, -6, 0);
		StandIn.Frame();
		Assert.Equal(2, Object.FindObjectsOfType<ExplosionVisual>().Length);
	}
}
