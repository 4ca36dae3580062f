/*
 * Drives the car parts of a chapter through StandIn: each test loads Lvl01, adds objects inside
 * StandIn.Build, advances simulated time with StandIn.Run or StandIn.Frame, and checks objects and
 * static members such as MNGR.PlayerGObj and CameraManager.LoseText. Ride is shared by three tests
 * and keeps the car, the CameraMan and the friend in fields so later Build blocks and asserts can
 * reach them. Every component checked as enabled is added disabled and never switched on by a
 * test, so each such check shows the game's own scripts turned it on.
 */
using UnityEngine;
using Xunit;

// The chapters' driving parts: the car ride starts, riders shoot from the cars, the ride ends at the Dushka
public class CarChapterTests : GameTest
{
	CarPublics car;
	CameraMan cm;
	CharacterPublics friend;

	/// <summary>
	/// Builds the shared ride: a car on Rigs.Road(40) with CarMobileControl off, a Follow object
	/// trailing it at Height 2 and Distance 5, a disabled CameraMan aimed at Follow, and a friendly
	/// rider whose actions are CarShoot with an AK47, then DisableOnCarShooting.
	/// </summary>
	void Ride ()
	{
		Scene("Lvl01");
		StandIn.Build(() =>
		{
			car = Rigs.Car("PlayerCar", Rigs.Road(40), 0);
			Add<CarMobileControl>(car.gameObject).enabled = false;
			GameObject follow = Make("Follow");
			FollowerGO f = Add<FollowerGO>(follow);
			f.Targert = car.gameObject;
			f.Height = 2;
			f.Distance = 5;
			cm = Add<CameraMan>(Make("CameraMan"));
			cm.Target = follow;
			cm.enabled = false;
			friend = Scenes.Enemy("Friend", 0, 3);
			friend.isEnemy = false;
			OnCarShooting ocs = Add<OnCarShooting>(friend.gameObject);
			ocs.MPoint = Make("CarMPoint", friend.gameObject);
			ocs.enabled = false;
			friend.CharacterActions = new[] { new CharacterAction { State = CharStt.CarShoot, hasAK47 = true }, new CharacterAction { State = CharStt.DisableOnCarShooting } };
		});
	}

	[Fact]
	public void FirstPartEndHandsThePlayerTheCarAndTheCameraManFollowsIt ()
	{
		Ride();
		OnFirstPartFinished end = null;
		StandIn.Build(() =>
		{
			end = Add<OnFirstPartFinished>(Make("FirstPartEnd"));
			end.Car = car;
			end.Friend = friend.transform;
			end.Plr = MNGR.player.transform;
			end.BackStand = Make("BackStand", car.gameObject).transform;
			end.AC = new AudioClip("Talk", 3);
			end.AS = Add<AudioSource>(end.gameObject);
		});
		StandIn.Run(1.2f);
		Assert.True(car.GetComponent<CarMobileControl>().enabled);
		Assert.Same(car.gameObject, MNGR.PlayerGObj);
		Assert.Equal(1, Stater.Mode);
		Assert.True(cm.enabled);
		Assert.Equal(Strings.GetString(29), CameraManager.LoseText);
		Assert.Same(end.BackStand, friend.transform.parent);
		Assert.True(end.AS.isPlaying);
		// The camera goal (0, 2, 25) is the car's new spot (0, 0, 30) with Height 2 added to y and
		// Distance 5 taken off z; 3 s are allowed to come within 0.5 of it.
		car.transform.position = new Vector3(0, 0, 30);
		StandIn.Run(3);
		Assert.True((cm.transform.position - new Vector3(0, 2, 25)).magnitude < 0.5f);
	}

	[Fact]
	public void FriendShootsFromTheCarUntilHisNextAction ()
	{
		Ride();
		// The muzzle spot is read once, before any frame, and lines are matched by exact position,
		// so the friend must not move while the test runs.
		Vector3 muzzle = friend.transform.Find("CarMPoint").position;
		Assert.True(Until(() => System.Array.Exists(Object.FindObjectsOfType<BulletLine>(), l => l.transform.position == muzzle), 3));
		Assert.True(friend.GetComponent<OnCarShooting>().enabled);
		// The second action from Ride, DisableOnCarShooting, is expected to take effect on
		// ApplyState alone, with no frame run.
		friend.ApplyState();
		Assert.False(friend.GetComponent<OnCarShooting>().enabled);
		StandIn.Run(0.5f);
		// This passes only if lines made earlier are gone after 0.5 s and no new ones appear at
		// the muzzle.
		Assert.DoesNotContain(Object.FindObjectsOfType<BulletLine>(), l => l.transform.position == muzzle);
	}

	[Fact]
	public void RideEndsAtTheDushkaWithTheFriendOutAndTheEnemiesCalled ()
	{
		Ride();
		OnCarRideFinished end = null;
		GameObject plane = null, cluster = null, driver = null;
		Tirbar dushka = null;
		StandIn.Build(() =>
		{
			end = Add<OnCarRideFinished>(Make("RideEnd"));
			end.PM = car.GetComponent<PointManager>();
			end.Car = car.gameObject;
			end.Player = driver = Make("Driver");
			end.Friend = friend;
			plane = Make("Plane");
			Scenes.Clips(plane, "Plane_Fly");
			end.PlanE = plane;
			end.CamPos = Make("CamPos");
			end.CarPos = Make("CarPos");
			end.EnemyCluster = cluster = Make("EnemyCluster");
			cluster.SetActive(false);
			GameObject d = Make("Dushka");
			Add<AudioSource>(d).playOnAwake = false;
			dushka = Add<Tirbar>(d);
			dushka.Pivot = Make("Pivot", d);
			dushka.MuzzlePoint = Make("Muzzle", dushka.Pivot);
			dushka.enabled = false;
			end.Dushka = dushka;
		});
		StandIn.Run(0.5f);
		Assert.True(friend.GetComponent<OnCarShooting>().enabled);
		// The ride end is expected to react within one frame of CurrentPoint being set to 32,
		// after 0.5 s in which the friend's shooting has begun.
		car.GetComponent<PointManager>().CurrentPoint = 32;
		StandIn.Frame();
		Assert.Equal(Strings.GetString(30), CameraManager.LoseText);
		Assert.True(car.rigidbody.isKinematic);
		Assert.Same(plane.animation, CameraManager.Sttr.AnimObj);
		Assert.True(dushka.enabled);
		// Counted from that frame, the friend is out and the enemies called by 4.3 s, and the
		// Dushka reports SetReady by 5.8 s.
		StandIn.Run(4.3f);
		Assert.Null(friend.transform.parent);
		Assert.False(friend.GetComponent<OnCarShooting>().enabled);
		Assert.False(driver.activeSelf);
		Assert.True(cluster.activeSelf);
		StandIn.Run(1.5f);
		Assert.True(dushka.SetReady);
	}

	[Fact]
	public void EnemyCarsTakeTheirCrewOnceTheCameraIsNearAndHurtThePlayerNearby ()
	{
		Scene("Lvl01");
		CarPublics enemyCar = null;
		GameObject[] crew = new GameObject[2];
		StandIn.Build(() =>
		{
			enemyCar = Rigs.Car("EnemyCar", Rigs.Road(2), 40);
			RadiusPlayerDamageWithCloserHarder hurt = Add<RadiusPlayerDamageWithCloserHarder>(enemyCar.gameObject);
			hurt.enabled = false;
			hurt.Radius = 10;
			hurt.DamagePerFrame = 0.2f;
			StartCars sc = Add<StartCars>(Make("CarsStart"));
			sc.transform.position = new Vector3(0, 0, 40);
			sc.Cars = new[] { enemyCar };
			for (int i = 0; i < 2; i++) { crew[i] = Make("Crew" + i); crew[i].SetActive(false); }
			sc.Enemies = crew;
			sc.CPs = new CharacterPublics[0];
		});
		StandIn.Run(0.5f);
		Assert.False(crew[0].activeSelf);
		// z 35 is 5 from the StartCars spot at z 40; two frames later the second crew member is
		// active and parented to the enemy car.
		GameObject.Find("Player").transform.position = new Vector3(0, 0, 35);
		StandIn.Frame();
		StandIn.Frame();
		Assert.True(crew[1].activeSelf);
		Assert.Same(enemyCar.transform, crew[1].transform.parent);
		Assert.True(enemyCar.GetComponent<RadiusPlayerDamageWithCloserHarder>().enabled);
		StandIn.Run(0.5f);
		// With Radius 10 and 0.2 damage per frame now switched on, half a second must take the
		// player's Life below 0.95.
		Assert.True(MNGR.player.Life < 0.95f);
	}
}
