using UnityEngine;
using Xunit;

// The Dushka turret the player mans, and the scripted one
public class TurretTests : GameTest
{
	static Tirbar Dushka ()
	{
		Scene("Lvl01");
		CameraManager.DisableShooting();
		Tirbar tb = null;
		StandIn.Build(() =>
		{
			GameObject g = Make("Dushka");
			Add<AudioSource>(g).clip = new AudioClip("Dushka", 0.2f);
			tb = Add<Tirbar>(g);
			tb.Delay = 1;
			tb.Pivot = Make("Pivot", g);
			tb.MuzzlePoint = Make("MuzzlePoint", tb.Pivot);
			tb.MuzzlePoint.transform.localPosition = new Vector3(0, 1.6f, 1);
			tb.enabled = false;
		});
		return tb;
	}

	[Fact]
	public void TurretTakesTheCameraTurnsWithTheDragFiresAndGivesTheCameraBack ()
	{
		Tirbar tb = Dushka();
		tb.enabled = true;
		StandIn.Run(0.5f);
		Assert.False(tb.SetReady);
		StandIn.Run(0.6f);
		Assert.True(tb.SetReady);
		Assert.Equal(1, Stater.Mode);
		Assert.False(CameraAngler.Work);

		// a drag up and right on the left half raises the gun and turns it right
		StandIn.SetTouches(new Touch(0, new Vector2(400, 300), TouchPhase.Began));
		StandIn.Frame();
		for (int i = 1; i <= 10; i++)
		{
			StandIn.SetTouches(new Touch(0, new Vector2(400 + i * 10, 300 + i * 10), TouchPhase.Moved));
			StandIn.Frame();
		}
		StandIn.SetTouches();
		StandIn.Frame();
		Assert.True(tb.Pivot.transform.forward.y > 0.1f);
		Assert.True(tb.Pivot.transform.forward.x > 0.1f);

		// the fire touch fires Dushka rounds
		tb.Pivot.transform.localEulerAngles = Vector3.zero;
		CameraAngler.VectorAngle = Vector3.zero;
		CharacterPublics e = MNGR.Enemies[0];
		tb.MuzzlePoint.transform.position = e.transform.position + new Vector3(0, 1, -2);
		Hold(1200, 100, 0.05f);
		Assert.True(tb.audio.isPlaying);
		Assert.InRange(e.Life, 1.1f - Statics.DushkaDamage - 0.01f, 1.1f - Statics.DushkaDamage + 0.01f);

		tb.enabled = false;
		Assert.Equal(0, Stater.Mode);
		Assert.True(CameraAngler.Work);
		Assert.Equal(60, FieldOfViewUpdater.FoV);

		// switched off during its delay, it leaves the camera alone
		tb.enabled = true;
		StandIn.Run(0.5f);
		tb.enabled = false;
		StandIn.Run(1);
		Assert.Equal(0, Stater.Mode);
		Assert.True(CameraAngler.Work);
	}

	[Fact]
	public void ScriptedMuzzleFiresAlongItsEnemyListThenStops ()
	{
		Scene("Lvl01");
		DushkaAutoMuzzle auto = null;
		GameObject near = null, far = null;
		StandIn.Build(() =>
		{
			GameObject g = Make("AutoDushka");
			Add<AudioSource>(g).clip = new AudioClip("Dushka", 0.05f);
			auto = Add<DushkaAutoMuzzle>(g);
			auto.MuzzlePoint = Make("Muzzle", g);
			near = Make("Near", g);
			near.transform.localPosition = new Vector3(0, 0, 10);
			far = Make("Gone", g);
			far.transform.localPosition = new Vector3(0, 0, -10);
			auto.Enemies = new[] { near, far };
		});
		StandIn.Run(2.1f);
		Assert.True(auto.audio.isPlaying);
		Assert.True(auto.enabled);
		// once the target has passed, the muzzle goes on to the next, and stops after the last
		near.transform.localPosition = new Vector3(0, 0, -10);
		StandIn.Run(0.5f);
		Assert.False(auto.enabled);
		Assert.Equal(2, StandIn.Log.FindAll(l => l == "Indexed").Count);
	}
}
