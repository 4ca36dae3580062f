/*
 * Tests of the doubt bar on a drive. Drive loads Lvl01, disables its enemies, and builds a car on
 * a 107-point road, a DoubtManager tied to that car, and a guard at z = 30 with a doubt radius of
 * 10. Hit returns a Collision on a chosen layer with its relative speed along x, so
 * OnCollisionEnter can be sent straight to the car.
 */
using UnityEngine;
using Xunit;

// The stealth drive and its doubt bar
public class StealthTests : GameTest
{
	CarPublics car;
	IdleShooting guard;

	void Drive ()
	{
		Scene("Lvl01");
		foreach (CharacterPublics e in MNGR.Enemies.ToArray()) e.gameObject.SetActive(false);
		StandIn.Build(() =>
		{
			car = Rigs.Car("PlayerCar", Rigs.Road(107), 0);
			Add<CarHitDoubter>(car.gameObject);
			MNGR.PlayerGObj = car.gameObject;
			DoubtManager dm = Add<DoubtManager>(Make("Doubt"));
			dm.Car = car.rigidbody;
			dm.CarPM = car.GetComponent<PointManager>();
			GameObject g = Make("Guard");
			g.transform.position = new Vector3(0, 0, 30);
			Scenes.Clips(g, "Character_ShootGun", "Character_IdleGun", "Character_ReloadGun");
			Add<AudioSource>(g).playOnAwake = false;
			Add<AudioSource>(g).playOnAwake = false;
			guard = Add<IdleShooting>(g);
			guard.MPoint = Make("MPoint", g);
			guard.Audios = new[] { new AudioClip("Talk", 1) };
			Add<RadiusDoubter>(g).Radius = 10;
		});
	}

	static Collision Hit (string layer, float speed)
	{
		GameObject other = Make("Other");
		other.layer = LayerMask.NameToLayer(layer);
		BoxCollider c = Add<BoxCollider>(other);
		return new Collision { collider = c, contacts = new[] { new ContactPoint { otherCollider = c } }, relativeVelocity = new Vector3(speed, 0, 0) };
	}

	[Fact]
	public void DoubtRisesWithSpeedNearnessAndCrashesAndFallsWhenDrivingWell ()
	{
		Drive();
		Assert.True(GameObject.Find("Doubt"));
		StandIn.Run(1);
		// Standing still for a second brings doubt to about 0.06, and driving at 8 along z brings
		// it down to about 0.01. Moving to z = 25, within the guard's radius of 10, raises it
		// again, and a crash into a wall at speed 10 adds about 0.11 at once.
		Assert.InRange(DoubtManager.Doubt, 0.055f, 0.065f);
		car.rigidbody.velocity = new Vector3(0, 0, 8);
		StandIn.Run(1);
		Assert.InRange(DoubtManager.Doubt, 0.005f, 0.015f);
		car.transform.position = new Vector3(0, 0, 25);
		StandIn.Run(1);
		Assert.InRange(DoubtManager.Doubt, 0.01f, 0.025f);
		car.SendMessage("OnCollisionEnter", Hit("Walls", 10));
		Assert.InRange(DoubtManager.Doubt, 0.12f, 0.135f);
		StandIn.Frame();
		// The bar's clip offset y must follow doubt × 150 within half a unit; for example, a doubt
		// of 0.13 gives about 19.5.
		Assert.InRange(UIManager.sDoubthPanel.clipOffset.y, DoubtManager.Doubt * 150 - 0.5f, DoubtManager.Doubt * 150 + 0.5f);
	}

	[Fact]
	public void FullDoubtStartsTheShootingAndHurtsThePlayer ()
	{
		Drive();
		StandIn.Run(0.5f);
		// Hitting an object on the enemy layer fills doubt to 1. Within a second the guards are
		// shooting and the player's life is between 0.7 and 0.8, and a muzzle must appear within 5
		// s.
		car.SendMessage("OnCollisionEnter", Hit("Enemy", 1));
		StandIn.Run(1);
		Assert.Equal(1, DoubtManager.Doubt);
		Assert.True(IdleShooting.StartShooting);
		Assert.InRange(MNGR.player.Life, 0.7f, 0.8f);
		Assert.True(Until(() => Object.FindObjectsOfType<Muzzle>().Length > 0, 5));
		Assert.True(guard.animation.IsPlaying("Character_ShootGun"));
	}

	[Fact]
	public void WaypointOneHundredSixEndsTheChapter ()
	{
		Drive();
		// 106 is the last of the waypoints 0 to 106. Within 1.2 s, progress is saved as 5, the
		// menu opens on the chapter page and the difficulty is 1.5.
		car.GetComponent<PointManager>().CurrentPoint = 106;
		StandIn.Run(1.2f);
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevelFalse"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1.5f, DifficultyManager.Difficulty, 3);
		Assert.Equal(1, MenuItemAmim.MainMeunuStt);
	}
}
